/*
 * Drives the scene that SceneTest loads through fixed Host steps, key presses and touches, then
 * checks what the scripts leave on the player, cameras, music, texts and saved preferences. Press
 * holds space for one step. Land presses, then steps until the player has landed and one step
 * more. RunUntil fails the test if its condition does not hold within the given seconds.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// PlayerController with LevelManager, PlanetAttraction and the cameras: start, fall, laps, jump, glide, seeds, death
// and touch.
public class PlayerTests : SceneTest
{
    [Fact]
    public void NothingMovesBeforeTheFirstPressThenTheCameraEasesBack()
    {
        // A second of steps with no press must leave the player unstarted at (0, 300) with the
        // camera size at 300. Six seconds after the press, the size must be within half a unit of
        // zoom.originalSize.
        Host.Run(1f);
        Assert.False(player.started);
        Assert.Equal(new Vector3(0, 300), player.transform.position);
        Assert.Equal(300f, scene.mainCamera.orthographicSize);

        Press();
        Assert.True(player.started);
        Host.Run(6f);
        Assert.InRange(scene.mainCamera.orthographicSize, scene.zoom.originalSize - 0.5f, scene.zoom.originalSize + 0.5f);
    }

    [Fact]
    public void TheStartedPlayerFallsAndLands()
    {
        Press();
        Host.Run(1f);
        Assert.InRange(player.R, player.RGround + 1f, 299f);
        Assert.True(scene.music.opening.isPlaying);

        RunUntil(() => player.landed, 4f);
        // The landing checks below are made one step after landed turns true.
        Host.Step();
        Assert.True(player.R <= player.RGround);
        Assert.True(scene.levelManager.playerHasLanded);
        Assert.Equal(1, scene.seasons.year);
        Assert.False(scene.music.opening.isPlaying);
        Assert.True(scene.music.bgm.isPlaying);
    }

    [Fact]
    public void TheLandedPlayerRunsClockwiseLapsWithTheCamerasFollowing()
    {
        Land();
        RunUntil(() => player.degree > 85f && player.degree < 95f, 1f);
        Assert.True(player.transform.position.x > 145f);

        int lap = player.lap;
        // Ten seconds must add exactly four laps, so each lap is expected to take about 2.5
        // seconds.
        Host.Run(4 * 2.5f);
        Assert.Equal(lap + 4, player.lap);
        Transform cam = scene.mainCamera.transform;
        Vector3 flat = new Vector3(cam.position.x, cam.position.y);
        // The main camera must stay 165 to 171 units from the centre, and its up must point
        // outward through it to within 0.01.
        Assert.InRange(flat.magnitude, 165f, 171f);
        Assert.InRange(cam.up.x * flat.normalized.x + cam.up.y * flat.normalized.y, 0.99f, 1.01f);
        Assert.Equal(170f, scene.backgroundCam.transform.position.y);
    }

    [Fact]
    public void ASpacePressOnTheGroundJumpsAndAPressInTheAirDoesNot()
    {
        Land();
        Press();
        Assert.True(player.isJumping);
        float peak = 0;
        RunUntil(() => !player.isJumping, 1f);
        // After the jump phase the player is still airborne, and a press there must not start
        // another jump.
        Assert.False(player.isGrouded);
        Press();
        Assert.False(player.isJumping);
        // The assignment inside the condition records the highest R on every step until the player
        // is grounded again.
        RunUntil(() => (peak = Mathf.Max(peak, player.R)) > 0 && player.isGrouded, 1f);
        Assert.InRange(peak, player.RThreshold - 10f, player.RThreshold + 5f);
    }

    [Fact]
    public void HoldingSpaceInTheAirGlidesHigherWhileEnergyLasts()
    {
        Land();
        // With both spikes off and 4 energy, holding space must lift R more than 20 above
        // RThreshold. It must also use up all the energy within 1.5 seconds and zoom the camera
        // out past originalSize + 1.
        scene.spike.SetActive(false);
        scene.secondSpike.SetActive(false);
        player.energy = 4f;
        Host.PressKey(KeyCode.Space);
        RunUntil(() => player.R > player.RThreshold + 20f, 1f);
        RunUntil(() => player.energy == 0f, 1.5f);
        Assert.True(scene.mainCamera.orthographicSize > scene.zoom.originalSize + 1f);
        RunUntil(() => player.isGrouded, 1f);
    }

    [Fact]
    public void SeedsGiveEnergyDoubleOnceGrownUpToTheMaximum()
    {
        Land();
        RunUntil(() => player.energy > 0, 1f);
        Assert.Equal(player.energyIncrement, player.energy);
        Host.Step();
        Assert.Equal("Energy : 2.0", scene.energyText.text);

        // After grownSeed has grown, the first energy change once past 150 to 190 degrees must be
        // twice energyIncrement.
        RunUntil(() => scene.grownSeed.hasGrown, 3f);
        RunUntil(() => player.degree > 150f && player.degree < 190f, 3f);
        float before = player.energy;
        RunUntil(() => player.energy != before, 3f);
        Assert.Equal(before + 2 * player.energyIncrement, player.energy);

        // From one below energyMax, the next gain must stop at energyMax.
        player.energy = player.energyMax - 1f;
        RunUntil(() => player.energy != player.energyMax - 1f, 3f);
        Assert.Equal(player.energyMax, player.energy);
    }

    [Fact]
    public void ASpikeKillsOnceAndTheJourneyIsKept()
    {
        Land();
        Host.Run(3f);
        Attach(scene.spike.transform, player);
        Host.Step();
        Assert.True(scene.levelManager.gameover);
        Assert.False(player.audio.enabled);
        Assert.False(player.evilSound.enabled);
        Assert.True(player.deadSound.isPlaying);
        Assert.Single(Explosions());
        // The journey is taken at the first death; the second spike must not add a second
        // explosion.
        float journey = player.speedT / player.cycle;

        Attach(scene.secondSpike.transform, player);
        Host.Step();
        Assert.Single(Explosions());
        // The saved score may trail the journey by up to 0.02, and the text rounds it to whole
        // days with F0.
        Assert.InRange(PlayerPrefs.GetFloat("highscore"), journey - 0.02f, journey);
        Assert.Equal("最长的旅程 : " + journey.ToString("F0") + " 天", scene.journeyText.text);
        Host.PutTouch(new Vector2(640, 360));
        Host.Run(5f);
        Assert.False(player.touchstay);
        Assert.Empty(Explosions());
    }

    static SelfDestroy[] Explosions() => Host.FindAll<SelfDestroy>().Where(e => e.gameObject.name == "PlayerExplode").ToArray();

    [Fact]
    public void AShorterJourneyLeavesTheSavedOne()
    {
        // The score is saved before Load, so the reloaded scene starts from 100. A death soon
        // after landing must leave both the score and the text at 100.
        PlayerPrefs.SetFloat("highscore", 100f);
        Load();
        Land();
        Attach(scene.spike.transform, player);
        Host.Run(0.1f);
        Assert.True(scene.levelManager.gameover);
        Assert.Equal(100f, PlayerPrefs.GetFloat("highscore"));
        Assert.Equal("最长的旅程 : 100 天", scene.journeyText.text);
    }

    [Fact]
    public void ATouchOutsideTheTopLeftActsAsSpaceHeldAndInsideDoesNot()
    {
        // A touch at (100, 650) must neither start the player nor set touchstay. One at (640, 360)
        // must start the player within one step and, after landing, make it jump within 0.04
        // seconds.
        Host.PutTouch(new Vector2(100, 650));
        Host.Run(0.5f);
        Assert.False(player.touchstay);
        Assert.False(player.started);

        Host.PutTouch(new Vector2(640, 360));
        Host.Step();
        Assert.True(player.started);
        Host.LiftTouch();
        RunUntil(() => player.landed, 4f);
        Host.Step();
        scene.spike.SetActive(false);
        scene.secondSpike.SetActive(false);
        player.energy = 4f;
        Host.PutTouch(new Vector2(640, 360));
        Host.Run(0.04f);
        Assert.True(player.isJumping);
        RunUntil(() => player.R > player.RThreshold + 20f, 1f);
    }
}
