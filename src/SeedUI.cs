/*
 * Shows the player's energy each frame with one decimal place; for example, 12.345 shows as
 * "Energy : 12.3".
 */
using UnityEngine;
using UnityEngine.UI;

public class SeedUI : MonoBehaviour
{
    private Text SeedNum;
    private PlayerController player;
    
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        SeedNum = this.GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        SeedNum.text = "Energy : " + player.energy.ToString("F1");
    }
}
