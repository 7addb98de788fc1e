/*
 * Scales the particle size-over-lifetime multiplier each frame from the linked node's chaserLevel.
 * It is 0.6 at level 0 and rises 0.2 per level, so level 2 gives 1.0.
 */
using UnityEngine;

public class EvilPaticleController : MonoBehaviour
{
	private ParticleSystem ps;

	public NodeBehavior nodeBehavior;

	public float baserate = 10f;

	private void Start()
	{
		this.ps = base.GetComponent<ParticleSystem>();
	}

	private void Update()
	{
		ParticleSystem.SizeOverLifetimeModule sizeOverLifetime = this.ps.sizeOverLifetime;
		sizeOverLifetime.sizeMultiplier = 0.6f + this.nodeBehavior.chaserLevel * 0.2f;
	}
}
