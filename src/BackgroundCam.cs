/*
 * After each frame's updates, pins y to 170 and z to 0, keeping x.
 */
using UnityEngine;

public class BackgroundCam : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
		base.transform.position = new Vector3(base.transform.position.x, 170f, 0f);
	}
}
