/*
 * A plant that sprouts once when the player touches it and passes the shared season number to its
 * animator. When the season changes after it has sprouted, it plays Eaten and can sprout again.
 */
using System;
using UnityEngine;

public class FlowerBehavior : MonoBehaviour
{
	private Animator anim;

	public bool hasSprout;

	private SeasonManager seasonManager;

	private int lastseason = 1;

	private int currentseason = 1;

	private void Start()
	{
		this.seasonManager = UnityEngine.Object.FindObjectOfType<SeasonManager>();
		this.anim = base.GetComponent<Animator>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && !this.hasSprout)
		{
			this.hasSprout = true;
			this.anim.SetTrigger("Sprout");
		}
	}

	private void Update()
	{
		this.currentseason = this.seasonManager.season;
		if (this.currentseason != this.lastseason && this.hasSprout)
		{
			this.anim.SetTrigger("Eaten");
			this.hasSprout = false;
		}
		// The Season parameter is set every frame, after the Eaten check has compared against last
		// frame's value.
		this.anim.SetInteger("Season", this.currentseason);
		this.lastseason = this.currentseason;
	}
}
