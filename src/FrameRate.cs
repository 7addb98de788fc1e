/*
 * Turns vsync off; on non-iPhone platforms it also sets fullscreen at 1280 wide and caps at 60
 * fps.
 */
using UnityEngine;

public class FrameRate : MonoBehaviour
{
	private void Awake()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			QualitySettings.vSyncCount = 0;
		}
		else
		{
			// Keeps the aspect ratio, so 1920x1080 gives 1280x720.
			int height = Mathf.RoundToInt(1280f * Screen.height / Screen.width);
			Screen.SetResolution(1280, height, true);
			Application.targetFrameRate = 60;
			QualitySettings.vSyncCount = 0;
		}
	}
}
