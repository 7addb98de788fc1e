/*
 * Loads an animator controller chosen by the type number at start, then turns the sprite renderer
 * on once the season manager reports year 2.
 */
using UnityEngine;

public class AnimalBehavior : MonoBehaviour
{
	private Animator anim;

	private SpriteRenderer sprite;

	public bool hasSprout;

	public SeasonManager seasonManager;

	public int type;

	public bool isSpecial;

	private void Start()
	{
		this.anim = base.GetComponent<Animator>();
		this.sprite = base.GetComponent<SpriteRenderer>();
		// The resource path is built from type, so type 3 loads Animal/Animal3.
		this.anim.runtimeAnimatorController = (Resources.Load("Animal/Animal" + this.type.ToString()) as RuntimeAnimatorController);
	}

	private void Update()
	{
		if (this.seasonManager.year == 2 && !this.sprite.enabled)
		{
			this.sprite.enabled = true;
		}
	}
}
