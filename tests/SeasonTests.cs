/*
 * Drives a loaded scene with the host's single steps and timed runs, then checks what
 * SeasonManager's month, season and year counters produce: the rollover on each lap, the timed
 * recolouring of background, halo and earth, the season particles, plant sprouting and eating, and
 * bird and animal visibility. Tests write the counters straight into the manager and then step or
 * run before asserting, so the scene's update has read the new values.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// SeasonManager and what it drives: months, seasons and years, colours, particles, plants, animals and birds.
public class SeasonTests : SceneTest
{
    /// <summary>
    /// Tests read and write month, season and year here directly instead of waiting for them to
    /// advance.
    /// </summary>
    SeasonManager seasons => scene.seasons;

    /// <summary>
    /// Waits up to three seconds for the lap counter to rise by one, then takes one more step so
    /// whatever reacts to the new lap has run before the caller asserts.
    /// </summary>
    void RunALap()
    {
        int lap = player.lap;
        RunUntil(() => player.lap == lap + 1, 3f);
        Host.Step();
    }

    [Fact]
    public void LapsTurnMonthsFiveMonthsASeasonAndAYearAfterTheFourth()
    {
        Land();
        int month = seasons.month;
        RunALap();
        Assert.Equal(month + 1, seasons.month);

        // Month 4 is the last of five, so one lap wraps it to 0 and moves season 2 on to 3; the
        // expected tuple is (0, 3, 1).
        seasons.month = 4;
        seasons.season = 2;
        RunALap();
        Assert.Equal((0, 3, 1), (seasons.month, seasons.season, seasons.year));
        // Season 4 is the last, so the same wrap sends season back to 1, not 0, and raises the
        // year to 2.
        seasons.month = 4;
        seasons.season = 4;
        RunALap();
        Assert.Equal((0, 1, 2), (seasons.month, seasons.season, seasons.year));
    }

    // A fade stops one step short of its target colour.
    static void Near(Color expected, Color actual)
    {
        // Only red, green and blue are compared, each within 0.01; alpha is ignored.
        Assert.InRange(actual.r, expected.r - 0.01f, expected.r + 0.01f);
        Assert.InRange(actual.g, expected.g - 0.01f, expected.g + 0.01f);
        Assert.InRange(actual.b, expected.b - 0.01f, expected.b + 0.01f);
    }

    [Fact]
    public void TheWorldRecolours140SecondsAfterLandingThenEvery150()
    {
        Land();
        SpriteRenderer background = seasons.Background.GetComponent<SpriteRenderer>();
        // 139.5 seconds is just short of the 140-second mark, so the background is still white.
        Host.Run(139.5f);
        Assert.Equal(Color.white, background.color);
        int season = seasons.season;
        // Six more seconds pass the mark and give the fade time to settle.
        Host.Run(6f);
        // Indexed by season minus one, this gives the colour of the season after the current one:
        // season 1 maps to SummerBG, season 4 to SpringBG.
        Color[] next = { seasons.SummerBG, seasons.FallBG, seasons.WinterBG, seasons.SpringBG };
        Near(next[season - 1], background.color);

        // 145.5 + 143.5 = 289 seconds, just before the next recolour at 140 + 150 = 290, so the
        // colour must be unchanged.
        Host.Run(143.5f);
        Near(next[season - 1], background.color);
        // Season 1 is set before the 290-second recolour, so it must pick summer's background,
        // halo and earth colours.
        seasons.month = 0;
        seasons.season = 1;
        Host.Run(6f);
        Near(seasons.SummerBG, background.color);
        Near(seasons.SummerHalo, seasons.Aurora.GetComponent<SpriteRenderer>().color);
        Near(seasons.SummerEarth, seasons.Earth.GetComponent<SVGImporter.SVGRenderer>().color);
    }

    [Fact]
    public void SeasonParticlesPlayInMonthTwoClearInMonthZeroAndWearTheSeason()
    {
        ParticleSystem particles = scene.seasonParticles.GetComponent<ParticleSystem>();
        Host.Step();
        // Month 2 with season 3 must start emitting and choose the fall material.
        seasons.month = 2;
        seasons.season = 3;
        Host.Run(0.5f);
        Assert.True(particles.isPlaying && particles.particleCount > 0);
        Assert.Same(scene.seasonParticles.fall, scene.seasonParticles.GetComponent<ParticleSystemRenderer>().material);
        // A single step in month 0 must leave no particles at all, not just stop emission.
        seasons.month = 0;
        Host.Step();
        Assert.Equal(0, particles.particleCount);
    }

    [Fact]
    public void FlowersAndGrassSproutOnTouchFromTheirMonthAndAreEatenWhenTheSeasonTurns()
    {
        Host.Step();
        // Special grass runs its own animator controller, checked by name.
        Assert.Equal("PlantAnimator/Grass special", scene.specialGrass.GetComponent<Animator>().runtimeAnimatorController.name);
        // In month 2 all three plants are moved onto the player; flower and grass sprout there,
        // special grass does not.
        seasons.month = 2;
        foreach (MonoBehaviour plant in new MonoBehaviour[] { scene.flower, scene.grass, scene.specialGrass })
            plant.transform.position = player.transform.position;
        Host.Step();
        Assert.True(scene.flower.hasSprout && scene.flower.GetComponent<Animator>().GetBool("Sprout"));
        Assert.True(scene.grass.hasSprout);
        Assert.False(scene.specialGrass.hasSprout);

        // In month 3 special grass is moved away for a step and back, so the touch starts afresh
        // and it sprouts.
        seasons.month = 3;
        scene.specialGrass.transform.position = new Vector3(0, 1000);
        Host.Step();
        scene.specialGrass.transform.position = player.transform.position;
        Host.Step();
        Assert.True(scene.specialGrass.hasSprout);

        // A season change clears every sprout, sets Eaten and passes the new season number, 2, to
        // the animator.
        seasons.season = 2;
        Host.Step();
        Animator flower = scene.flower.GetComponent<Animator>();
        Assert.False(scene.flower.hasSprout || scene.grass.hasSprout || scene.specialGrass.hasSprout);
        Assert.True(flower.GetBool("Eaten"));
        Assert.Equal(2, flower.GetInteger("Season"));
    }

    [Fact]
    public void BirdsFlyInTheThirdSeasonOfTheFirstYearAndAnimalsWakeInTheSecond()
    {
        SpriteRenderer bird = scene.bird.GetComponent<SpriteRenderer>(), animal = scene.animal.GetComponent<SpriteRenderer>();
        Host.Step();
        // With the default type, the animal uses the Animal1 controller.
        Assert.Equal("Animal/Animal1", scene.animal.GetComponent<Animator>().runtimeAnimatorController.name);
        // Year 1, season 3: the bird is shown and the animal is hidden.
        seasons.year = 1;
        seasons.season = 3;
        Host.Step();
        Assert.True(bird.enabled);
        Assert.False(animal.enabled);
        Vector3 start = scene.bird.transform.position;
        // Over two seconds the bird must travel more than one unit while its distance from the
        // origin stays within 5 of baseR.
        Host.Run(2f);
        Assert.True((scene.bird.transform.position - start).magnitude > 1f);
        Assert.InRange(scene.bird.transform.position.magnitude, scene.bird.baseR - 5.01f, scene.bird.baseR + 5.01f);

        // From year 2 on, checked for years 2 and 3, the animal is shown.
        seasons.year = 2;
        Host.Step();
        Assert.True(animal.enabled);
        seasons.year = 3;
        Host.Step();
        Assert.True(animal.enabled);

        Load();
        // After a reload, type 9 leaves the animator with no controller.
        scene.animal.type = 9;
        Host.Step();
        Assert.Null(scene.animal.GetComponent<Animator>().runtimeAnimatorController);
    }
}
