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
		// The index wraps only when it equals Count exactly, so an empty list or a shrunk list
		// fails the lookup.
		if (PlayerPrefs.GetInt("hint") == this.hints.Count)
		{
			PlayerPrefs.SetInt("hint", 0);
		}
		this.hintText.text = this.hints[PlayerPrefs.GetInt("hint")];
		int hintIndex = PlayerPrefs.GetInt("hint");
		// Advances the saved index so the next scene load shows the next hint.
		PlayerPrefs.SetInt("hint", hintIndex + 1);
	}
}
