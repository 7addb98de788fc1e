/*
 * A blue pickup that is destroyed when the player touches it, or after 1.5 blue spawn spacings
 * divided by the item manager's speed.
 */
using System;
using UnityEngine;

public class BlueSpiritBehavior : MonoBehaviour
{
	public ItemManager itemmanager;

	private float remainingTime;

	private void Start()
	{
		this.remainingTime = this.itemmanager.blueIncrement * 1.5f / this.itemmanager.speed;
		UnityEngine.Object.Destroy(base.gameObject, this.remainingTime);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
