/*
 * A grass plant that loads either the special animator or one of three random ones. It sprouts on
 * player contact only from a minimum month, and plays Eaten and becomes unsprouted when the season
 * number changes.
 */
using System;
using UnityEngine;

public class GrassBehavior : MonoBehaviour
{
	private Animator anim;

	public bool hasSprout;

	public bool isSpecial;

	private SeasonManager seasonManager;

	private int lastseason = 1;

	private int currentseason = 1;

	private void Start()
	{
		this.seasonManager = UnityEngine.Object.FindObjectOfType<SeasonManager>();
		this.anim = base.GetComponent<Animator>();
		if (this.isSpecial)
		{
			this.anim.runtimeAnimatorController = (Resources.Load("PlantAnimator/Grass special") as RuntimeAnimatorController);
		}
		else
		{
			// Range on ints excludes the upper bound, so this picks Grass 1 to Grass 3.
			this.anim.runtimeAnimatorController = (Resources.Load("PlantAnimator/Grass " + UnityEngine.Random.Range(1, 4).ToString()) as RuntimeAnimatorController);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && !this.hasSprout)
		{
			// Special grass needs month 3 or later, and ordinary grass needs month 1 or later. A
			// touch too early leaves hasSprout false, so a later touch can still sprout it.
			if (this.isSpecial && this.seasonManager.month >= 3)
			{
				this.hasSprout = true;
				this.anim.SetTrigger("Sprout");
			}
			else if (!this.isSpecial && this.seasonManager.month >= 1)
			{
				this.hasSprout = true;
				this.anim.SetTrigger("Sprout");
			}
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
		this.anim.SetInteger("Season", this.currentseason);
		this.lastseason = this.currentseason;
	}
}
