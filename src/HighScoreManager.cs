/*
 * Shows the saved highscore float, rounded to a whole number by F0, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreManager : MonoBehaviour
{
	private Text HighScore;

	private void Start()
	{
		this.HighScore = base.GetComponent<Text>();
	}

	private void Update()
	{
		this.HighScore.text = "最长的旅程 : " + PlayerPrefs.GetFloat("highscore").ToString("F0") + " 天";
	}
}
