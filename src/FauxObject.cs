/*
 * Finds the object tagged Planet at start, then tilts this object so its up axis points away from
 * the planet's centre.
 */
using UnityEngine;

public class FauxObject : MonoBehaviour
{
	public Transform planet;
	public float force;

    // Use this for initialization
	void Start ()
	{
		planet = GameObject.FindGameObjectWithTag ("Planet").transform;

        AlignRotation();
	}

    void AlignRotation()
    {
        Vector3 up = (transform.position - planet.position).normalized;
        transform.up = up;
    }
}
