/*
 * Toggles a metaball image effect together with the camera's clear mode and depth. The choice is
 * saved in the PlayerPrefs key effect, 1 for off and 0 for on, and Start reapplies it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MetabalCameraSwitch : MonoBehaviour
{
	public bool close;

	public bool open;

	private Camera cam;

	public MetaballEffect metabalEffect;

	private void Start()
	{
		this.cam = base.GetComponent<Camera>();
		// Any other stored value leaves the camera as configured.
		if (PlayerPrefs.GetInt("effect") == 1)
		{
			this.effectOff();
		}
		else if (PlayerPrefs.GetInt("effect") == 0)
		{
			this.effectOn();
		}
	}

	private void Update()
	{
	}

	public void effectOff()
	{
		this.cam.clearFlags = CameraClearFlags.Depth;
		this.cam.depth = 1f;
		this.metabalEffect.enabled = false;
		PlayerPrefs.SetInt("effect", 1);
	}

	public void effectOn()
	{
		this.cam.clearFlags = CameraClearFlags.Skybox;
		this.cam.depth = 0f;
		this.metabalEffect.enabled = true;
		PlayerPrefs.SetInt("effect", 0);
	}
}
