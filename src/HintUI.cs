using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintUI : MonoBehaviour
{
	private Text hintText;

	public List<string> hints = new List<string>();

	private void Start()
	{
		this.hintText = base.GetComponent<Text>();
		this.SwitchHint();
	}

	private void SwitchHint()
	{
		// An empty list has no hint to show; an index at or past the end of the list starts again at 0.
		if (this.hints.Count == 0)
		{
			return;
		}
		if (PlayerPrefs.GetInt("hint") >= this.hints.Count)
		{
			PlayerPrefs.SetInt("hint", 0);
		}
		this.hintText.text = this.hints[PlayerPrefs.GetInt("hint")];
		int hintIndex = PlayerPrefs.GetInt("hint");
		// Advances the saved index so the next scene load shows the next hint.
		PlayerPrefs.SetInt("hint", hintIndex + 1);
	}
}
