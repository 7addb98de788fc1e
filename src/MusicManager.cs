/*
 * Once the year passes 0, stops the opening track. It starts the background music whenever the
 * year rises by exactly one.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public SeasonManager sm;

	public AudioSource bgm;

	public AudioSource opening;

	private int lastYear;

	private void Update()
	{
		if (this.sm.year > 0 && this.opening.isPlaying)
		{
			this.opening.Stop();
		}
		if (this.sm.year > 0 && this.lastYear == this.sm.year - 1)
		{
			this.bgm.Play();
		}
		this.lastYear = this.sm.year;
	}
}
