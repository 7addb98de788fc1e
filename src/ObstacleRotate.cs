using UnityEngine;

public class ObstacleRotate : MonoBehaviour
{
    public float rotateSpeed = 20;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Negative z turns it clockwise; rotateSpeed is in degrees per second.
        transform.Rotate(0f, 0f, -1f * rotateSpeed * Time.deltaTime);
    }
}
