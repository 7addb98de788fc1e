/*
 * Two settings per node, set by MainScene.Node.
 */
using UnityEngine;

public class NodeBehavior : MonoBehaviour
{
    public bool evilState;
    public int chaserLevel;
}
