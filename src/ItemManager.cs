/*
 * Spawns pickups as the player travels around the circle. FixedUpdate compares the player's total
 * travel, degree plus 360 per lap, against two thresholds. When a threshold is passed, it advances
 * by its increment and may spawn: a white spirit with 70% chance if the player holds none, or a
 * blue spirit with 30% chance. Spawned items read speed, in degrees per second, to time their own
 * destruction.
 */
using System;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	public float R;

	private PlayerController player;

	public float speed;

	public float ItemDegree;

	public float StartDegree;

	public float BlueDegree;

	public float lap;

	public float ItemIncrement = 30f;

	public float blueStartDegree = 150f;

	public float blueIncrement = 180f;

	private void Start()
	{
		this.player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		// For example, cycle 12 and speedrate 1 give 30 degrees per second.
		this.speed = 360f / this.player.cycle * this.player.speedrate;
		this.ItemDegree = this.StartDegree;
		this.BlueDegree = this.blueStartDegree;
	}

	private void SpawnNodeAtPosition(float degree)
	{
		// Half the spawns sit at R and the rest 20 to 29 units further out.
		float radius = (UnityEngine.Random.value > 0.5f) ? this.R : (this.R + UnityEngine.Random.Range(20, 30));
		Vector3 position = new Vector3(radius * Mathf.Sin(Mathf.Deg2Rad * degree), radius * Mathf.Cos(Mathf.Deg2Rad * degree), 0f);
		GameObject spirit = UnityEngine.Object.Instantiate(Resources.Load("White spirit"), position, Quaternion.identity) as GameObject;
		spirit.GetComponent<SpiritBehavior>().itemmanager = this;
	}

	private void SpawnBlueAtPosition(float degree)
	{
		float radius = (UnityEngine.Random.value > 0.5f) ? this.R : (this.R + UnityEngine.Random.Range(20, 30));
		Vector3 position = new Vector3(radius * Mathf.Sin(Mathf.Deg2Rad * degree), radius * Mathf.Cos(Mathf.Deg2Rad * degree), 0f);
		GameObject spirit = UnityEngine.Object.Instantiate(Resources.Load("BlueSpirit"), position, Quaternion.identity) as GameObject;
		spirit.GetComponent<BlueSpiritBehavior>().itemmanager = this;
	}

	private void FixedUpdate()
	{
		if (this.player.degree + this.player.lap * 360f > this.ItemDegree)
		{
			this.ItemDegree += this.ItemIncrement;
			if (UnityEngine.Random.value > 0.3f && !this.player.hasSpirit)
			{
				// Placed 10 degrees before the new threshold, so a threshold moved to 60 spawns at
				// 50.
				this.SpawnNodeAtPosition(this.ItemDegree - 10f);
			}
		}
		if (this.player.degree + this.player.lap * 360f > this.BlueDegree)
		{
			this.BlueDegree += this.blueIncrement;
			if (UnityEngine.Random.value > 0.7f)
			{
				this.SpawnBlueAtPosition(this.BlueDegree);
			}
		}
	}
}
