/*
 * Shrinks uniformly while the player stays inside its trigger, and stops once the x scale is no
 * longer positive.
 */
using UnityEngine;

public class CloudBehavior : MonoBehaviour
{
	public float shrinkSpeed;

	private void Start()
	{
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Player" && base.transform.localScale.x > 0f)
		{
			base.transform.localScale -= Vector3.one * this.shrinkSpeed * 0.02f;
		}
	}

	private void Update()
	{
	}
}
