/*
 * Destroys its own GameObject five seconds after it starts.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{

    void Start()
    {
        Destroy(gameObject, 5f);
    }

}
