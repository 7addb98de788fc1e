using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public bool playerHasLanded;
    public bool gameover;

    private PlayerController player;
    private bool journeySaved;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
    }

    void Update()
    {
        // The first Space press or touch starts the game.
        if (!player.started && (Input.GetKeyDown(KeyCode.Space) || player.touchstay))
        {
            player.started = true;
        }

        // Once at game over, the journey in laps is kept as the highscore when it is longer.
        if (gameover && !journeySaved)
        {
            journeySaved = true;
            float journey = player.speedT / player.cycle;
            if (journey > PlayerPrefs.GetFloat("highscore"))
            {
                PlayerPrefs.SetFloat("highscore", journey);
            }
        }
    }
}
