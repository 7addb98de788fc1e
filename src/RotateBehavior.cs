using UnityEngine;

public class RotateBehavior : MonoBehaviour
{
    public float rotaterate;
    public Transform player;
    public float smooth;
    public Vector3 position;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Positive rotaterate spins counterclockwise around z, in degrees per second.
        transform.Rotate(Vector3.forward, Time.deltaTime * rotaterate);
    }

    void LateUpdate()
    {   

        // Position is pinned to the stored value every frame, so only rotation changes.
        transform.position = position;
    }
}
