/*
 * A chaser that moves around a circle of radius RGround, trailing the player. FixedUpdate advances
 * its own clock speedT at speedrate and turns it into an angle. It then clamps that angle to lie
 * between 30 degrees behind the player and the player's own position, setting speedrate to 2 when
 * clamped and decaying it otherwise. Touching an Energy node in its evil state speeds it up and
 * grows it; Update applies the size each frame. Start needs a PlayerController and a LevelManager
 * in the scene.
 */
using System;
using UnityEngine;

public class EvilController : MonoBehaviour
{
	public float baseDegree;

	public float baseSpeedRate;

	public float speedRateDecre;

	public float sizeIncre;

	public float size;

	public float speedRateIncre;

	public bool adjustSpeedrate;

	public float cycle = 5f;

	public float speedrate = 1f;

	public float maxSpeedrate = 2f;

	public PlayerController player;

	public LevelManager lm;

	public PlanetAttraction planet;

	public bool isGrouded;

	public bool isJumping;

	public LayerMask groundLayer;

	public float t = 0.99f;

	public float angle;

	public float degree;

	public float lastframDegree;

	public int lap;

	public float R;

	public float RThreshold;

	public float RBase;

	public float RGround;

	public float gravity;

	public float maxGravity;

	public float minGravity;

	public float upGravity;

	public Vector3 targetPosition;

	public GameObject explode;

	public bool touchstay;

	public float touchcount;

	public float speedT;

	public float energy;

	public float energyIncrement;

	public float energyMax;

	public float energyDecreasePerSec;

	public float presstime;

	public float releasetime;

	public bool flyMode;

	public bool musicEnergy;

	public bool canTriggernextsound;

	private void Start()
	{
		Input.multiTouchEnabled = false;
		this.player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		this.lm = UnityEngine.Object.FindObjectOfType<LevelManager>();
		this.baseSpeedRate = this.player.speedrate;
		this.speedrate = this.baseSpeedRate;
		this.size = base.transform.localScale.x;
	}

	private void Update()
	{
		this.lastframDegree = this.degree;
		base.transform.localScale = new Vector3(this.size, this.size, this.size);
	}

	private void TimeManage()
	{
		this.speedT += Time.fixedDeltaTime * this.speedrate;
	}

	private void FixedUpdate()
	{
		Debug.Log(this.player.degree - this.degree);
		this.TimeManage();
		// One cycle of speedT is a full turn, offset by baseDegree. For example, speedT 2.5, cycle
		// 5 and baseDegree 0 give pi, which is 180 degrees.
		this.angle = this.speedT / this.cycle * Mathf.PI * 2f + this.baseDegree * Mathf.Deg2Rad;
		this.degree = Mathf.Rad2Deg * this.angle % 360f;
		this.R = this.RGround;
		// Example: with the player at 100 and the chaser at 60, the gap of 40 exceeds 30, so the
		// chaser is placed at 70. The snapped degree lasts only this step, because the next step
		// recomputes it from speedT.
		if (this.player.degree - this.degree > 30f)
		{
			this.speedrate = 2f;
			this.degree = this.player.degree - 30f;
		}
		// A negative gap means it is ahead of the player, so it is placed on the player.
		if (this.player.degree - this.degree < 0f)
		{
			this.speedrate = 2f;
			this.degree = this.player.degree;
		}
		if (this.player.degree - this.degree <= 30f && this.player.degree - this.degree >= 0f)
		{
			// Within the 0 to 30 degree window, speedrate drops by speedRateDecre per second of
			// fixed time.
			this.speedrate -= this.speedRateDecre * Time.fixedDeltaTime;
		}
		// Sin for x and Cos for y put degree 0 at the top, increasing clockwise.
		this.targetPosition = new Vector3(this.R * Mathf.Sin(this.degree * Mathf.Deg2Rad), this.R * Mathf.Cos(this.degree * Mathf.Deg2Rad), 0f);
		base.GetComponent<Rigidbody2D>().MovePosition(this.targetPosition);
	}

	private void CheckMobileDeviceInput()
	{
		if (Input.touchCount == 0)
		{
			this.touchstay = false;
		}
		else
		{
			this.touchstay = true;
		}
		this.touchcount = Input.touchCount;
	}

	private void CheckOnGround()
	{
		this.isGrouded = Physics2D.OverlapCircle(base.transform.position, 5f, this.groundLayer);
	}

	private void ChangeRThreshold()
	{
		this.RThreshold = this.RBase + this.speedrate * 10f;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Assumes any Energy-tagged collider carries a NodeBehavior.
		if (other.tag == "Energy" && other.GetComponent<NodeBehavior>().evilState)
		{
			this.speedrate += 2f;
			this.size += this.sizeIncre;
		}
	}

	private void OnTriggerStay2D(Collider2D other)
	{
	}
}
