/*
 * Turns the player's laps into a calendar and tints the scene by season. Each new lap adds a
 * month, five months advance the season through 1 to 4, and each wrap raises the year. The first
 * change of the player's landed flag starts a coroutine that blends background, halo, earth, water
 * and aurora colors. It does this 140 seconds later and then every 150 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SVGImporter;

public class SeasonManager : MonoBehaviour
{

    private PlayerController playerController;

    private int lastLap;
    private int currentLap;

    public int season;//0
    public int month;//0
    public int year;

    public GameObject Background;
    public GameObject Halo;
    public GameObject Earth;
    public GameObject Water;
    public GameObject Aurora;

    public Color SpringBG;
    public Color SummerBG;
    public Color FallBG;
    public Color WinterBG;

    public Color SpringHalo;
    public Color SummerHalo;
    public Color FallHalo;
    public Color WinterHalo;

    public Color SpringEarth;
    public Color SummerEarth;
    public Color FallEarth;
    public Color WinterEarth;

    public Color SpringWater;
    public Color SummerWater;
    public Color FallWater;
    public Color WinterWater;


    private SpriteRenderer halo;
    private SpriteRenderer bg;
    private SVGRenderer earth;
    private SVGRenderer water;
    private SpriteRenderer auroraSP;


    private bool loop = true;

    private float duration = 5.0f;
    private float smoothness = 0.02f;
    private bool playerLandedLastframe = false;

    void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
        bg = Background.GetComponent<SpriteRenderer>();
        halo = Halo.GetComponent<SpriteRenderer>();
        earth = Earth.GetComponent<SVGRenderer>();
        water = Water.GetComponent<SVGRenderer>();
        auroraSP = Aurora.GetComponent<SpriteRenderer>();


    }

    // Update is called once per frame
    void Update()
    {
        currentLap = playerController.lap;
        
        // Only a one-step lap increase counts. lastLap starts at 0 and lap at 1, so the very first
        // frame already moves month from 0 to 1.
        if (currentLap == lastLap + 1){
            month ++;
        }

        // Months run 0–4. Season starts at 0 and steps to 1 on the first rollover without touching
        // year; after that, 4 wraps to 1 and adds a year.
        if(month == 5){
            
            month = 0;

            if(season == 4){
                season = 1;
                year ++;
            }else{
                season ++;
            }
        }


        // Fires on each change of landed, resetting year to 1 and starting one SeasonChange
        // coroutine per change.
        if( playerLandedLastframe != playerController.landed)
        {
            year = 1;
            StartCoroutine(SeasonChange());
        }

        lastLap = currentLap;
        playerLandedLastframe = playerController.landed;
    }

    IEnumerator SeasonChange()
    {

        yield return new WaitForSeconds(140);
        StartCoroutine(LerpColor());
        // loop is private and nothing here clears it, so blends repeat every 150 s for as long as
        // the coroutine runs.
        while (loop)
        {  
            yield return new WaitForSeconds(150);
            StartCoroutine(LerpColor());
        }
    }

    /// <summary>
    /// Picks the palette pair from the current season and blends from that season's colors toward
    /// the next one's. Season 0 matches no case and blends white to white.
    /// </summary>
    IEnumerator LerpColor()
    {

        //bg lerp color
        Color currentBG = Color.white;
        Color targetBG = Color.white;

        //halo lerp color
        Color currentHalo = Color.white;
        Color targetHalo = Color.white;

        //earth lerp color
        Color currentEarth = Color.white;
        Color targetEarth = Color.white;

        //water lerp color
        Color currentWater = Color.white;
        Color targetWater = Color.white;

        if (season == 4)
        {

            //winter to spring
            //change one by one

            currentBG = WinterBG;
            targetBG = SpringBG;

            currentHalo = WinterHalo;
            targetHalo = SpringHalo;

            currentEarth = WinterEarth;
            targetEarth = SpringEarth;

            currentWater = WinterWater;
            targetWater = SpringWater;
        }
        else if (season == 1)
        {
            //spring to summer

            currentBG = SpringBG;
            targetBG = SummerBG;

            currentHalo = SpringHalo;
            targetHalo = SummerHalo;

            currentEarth = SpringEarth;
            targetEarth = SummerEarth;

            currentWater = SpringWater;
            targetWater = SummerWater;
        }
        else if (season == 2)
        {
            //summer to fall

            currentBG = SummerBG;
            targetBG = FallBG;

            currentHalo = SummerHalo;
            targetHalo = FallHalo;

            currentEarth = SummerEarth;
            targetEarth = FallEarth;

            currentWater = SummerWater;
            targetWater = FallWater;
        }
        else if (season == 3)
        {

            currentBG = FallBG;
            targetBG = WinterBG;

            currentHalo = FallHalo;
            targetHalo = WinterHalo;

            currentEarth = FallEarth;
            targetEarth = WinterEarth;

            currentWater = FallWater;
            targetWater = WinterWater;
        }

        float progress = 0;
        // 0.02 / 5 gives 0.004 per step with a 0.02 s wait between steps, so each blend takes
        // about 250 steps and at least 5 seconds.
        float increment = smoothness / duration;

        while (progress < 1)
        {

            bg.color = Color.Lerp(currentBG, targetBG, progress);
            halo.color = Color.Lerp(currentHalo, targetHalo, progress);
            earth.color = Color.Lerp(currentEarth, targetEarth, progress);
            water.color = Color.Lerp(currentWater, targetWater, progress);
            // The aurora reuses the halo colors.
            auroraSP.color = Color.Lerp(currentHalo, targetHalo, progress);



            progress += increment;
            yield return new WaitForSeconds(smoothness);

        }

        yield return null;

    }

}
