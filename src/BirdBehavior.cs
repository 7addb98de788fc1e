/*
 * A hidden bird that appears once the season manager reaches year 1, season 3, then circles the
 * origin. Start records its distance and angle from the origin, picks one of four bird animators
 * and a random speed factor. FixedUpdate then advances the angle and bobs the radius.
 */
using System;
using UnityEngine;

public class BirdBehavior : MonoBehaviour
{
	public SeasonManager sm;

	private Animator anim;

	public bool triggered;

	public float baseR;

	public float deltaAngle;

	public float speedT;

	public float cycle;

	public float speedRatio;

	public float flyingVelocity;

	public float originalAngle;

	private SpriteRenderer sp;

	private void Start()
	{
		this.anim = base.GetComponent<Animator>();
		this.anim.runtimeAnimatorController = (Resources.Load("Animal/bird" + UnityEngine.Random.Range(1, 5).ToString()) as RuntimeAnimatorController);
		this.baseR = base.transform.position.magnitude;
		this.flyingVelocity = UnityEngine.Random.Range(0f, 2f);
		// Atan2(x, y) measures the angle clockwise from the +y axis. This matches FixedUpdate,
		// which uses Sin for x and Cos for y.
		this.originalAngle = Mathf.Atan2(base.transform.position.x, base.transform.position.y);
		this.sp = base.GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		if (this.sm.year == 1 && this.sm.season == 3 && !this.triggered)
		{
			this.sp.enabled = true;
			this.triggered = true;
		}
	}

	private void FixedUpdate()
	{
		if (this.triggered)
		{
			this.speedT += Time.fixedDeltaTime * this.speedRatio * this.flyingVelocity;
			// The angle grows by pi per cycle of speedT, so speedT 2 with cycle 4 gives pi/2, a
			// quarter turn.
			this.deltaAngle = this.speedT / this.cycle * Mathf.PI;
			// The radius swings 5 units either side of baseR, with a period of pi seconds of game
			// time.
			Vector3 position = new Vector3((this.baseR + 5f * Mathf.Sin(Time.time * 2f)) * Mathf.Sin(this.originalAngle + this.deltaAngle), (this.baseR + 5f * Mathf.Sin(Time.time * 2f)) * Mathf.Cos(this.originalAngle + this.deltaAngle), 0f);
			base.GetComponent<Rigidbody2D>().MovePosition(position);
			// Points the sprite's up axis away from the origin.
			Vector3 up = base.transform.position.normalized;
			base.transform.up = up;
		}
	}
}
