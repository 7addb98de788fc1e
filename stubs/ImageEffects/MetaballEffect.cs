// A stand-in for the metaball image effect, a renderer effect: a script whose enabled flag is all that is used.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MetaballEffect : MonoBehaviour { }
}
