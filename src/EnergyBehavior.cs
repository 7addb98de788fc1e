/*
 * A collectible that is pulled onto an object tagged Absorb and hides when the player touches it.
 * It is put back at its starting position sixty seconds after being disabled.
 */
using UnityEngine;

public class EnergyBehavior : MonoBehaviour
{
	public bool absorb;

	public Vector3 spawnPosition;

	private void Start()
	{
		this.spawnPosition = base.transform.position;
	}

	private void OnDisable()
	{
		this.absorb = false;
		base.Invoke("respawn", 60f);
	}

	public void respawn()
	{
		base.transform.position = this.spawnPosition;
		base.gameObject.SetActive(true);
	}

	private void Update()
	{
		if (this.absorb)
		{
			// Moving localPosition toward zero draws it onto the absorbing parent's origin at 50
			// units per second.
			base.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, Vector3.zero, 50f * Time.deltaTime);
		}
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Absorb")
		{
			base.transform.parent = other.transform;
			this.absorb = true;
		}
		if (other.tag == "Player")
		{
			base.transform.parent = null;
			base.gameObject.SetActive(false);
		}
	}
}
