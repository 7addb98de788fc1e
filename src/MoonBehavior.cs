/*
 * Copies the player's local rotation onto this object each frame.
 */
using UnityEngine;

public class MoonBehavior : MonoBehaviour
{
	public Transform player;

	private void Start()
	{
	}

	private void Update()
	{
		base.transform.localRotation = this.player.localRotation;
	}
}
