/*
 * Moves objects onto or away from the player or chaser, then steps the host and checks animator
 * parameters, flags, audio pitch, scales and lifetimes. Timed runs mark lifetimes and respawn
 * delays by checking once just before the deadline and once just after it.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// What the running player meets: plants, energy nodes, white and blue spirits, the chaser, items and clouds.
public class WorldTests : SceneTest
{
    [Fact]
    public void APlayerWithEnergyMakesAPlantBloomAndAnEvilNodeItCarriesReturnsIt()
    {
        Animator anim = scene.grownSeed.GetComponent<Animator>();
        // With energy 1, a single step on the player sets Grow and Bloom, but hasGrown becomes
        // true only after a second.
        player.energy = 1f;
        scene.grownSeed.transform.position = player.transform.position;
        scene.seed.transform.position = player.transform.position;
        Host.Step();
        Assert.True(anim.GetBool("Grow") && anim.GetBool("Bloom"));
        Assert.False(scene.grownSeed.hasGrown);
        Host.Run(1f);
        Assert.True(scene.grownSeed.hasGrown && anim.GetBool("hasGrown"));
        // The plain seed blooms but never grows.
        Assert.True(scene.seed.GetComponent<Animator>().GetBool("Bloom"));
        Assert.False(scene.seed.hasGrown);
        // Moved away for a step and back, the grown plant sets Accelerate on the new touch.
        scene.grownSeed.transform.position = new Vector3(0, 1000);
        Host.Step();
        Assert.False(anim.GetBool("Accelerate"));
        scene.grownSeed.transform.position = player.transform.position;
        Host.Step();
        Assert.True(anim.GetBool("Accelerate"));

        // An evil node carried under absorb at local (12, 0) makes the plant it meets set Return
        // and drop Bloom.
        scene.evilNode.transform.parent = scene.absorb.transform;
        scene.evilNode.transform.localPosition = new Vector3(12, 0);
        scene.grownSeed.transform.position = scene.evilNode.transform.position;
        Host.Step();
        Assert.True(anim.GetBool("Return"));
        Assert.False(anim.GetBool("Bloom"));
    }

    [Fact]
    public void AnEnergyNodeIsPulledInHiddenOnThePlayerAndRespawns()
    {
        Land();
        Vector3 spawn = scene.node.transform.position;
        // Scaling by 1.08 puts the node just beyond the player, along the same line from the
        // origin, close enough to be pulled under absorb.
        scene.node.transform.position = player.transform.position * 1.08f;
        Host.Step();
        Assert.Same(scene.absorb.transform, scene.node.transform.parent);
        // The node hides within a second and the pickup sound plays at pitch 1.2.
        RunUntil(() => !scene.node.gameObject.activeSelf, 1f);
        Assert.True(player.audio.isPlaying);
        Assert.Equal(1.2f, player.audio.pitch, 3);

        // After 59 seconds it is still hidden; within two more it reappears at its spawn point.
        Host.Run(59f);
        Assert.False(scene.node.gameObject.activeSelf);
        RunUntil(() => scene.node.gameObject.activeSelf, 2f);
        Assert.Equal(spawn, scene.node.transform.position);
    }

    [Fact]
    public void EnergyPitchRisesAFifthAHitUpToThreeAndResetsASecondLater()
    {
        Land();
        // Hits come 0.04 seconds apart; the first gives pitch 1.2, and twelve quick hits end at
        // the cap of 3.
        for (int hit = 0; hit < 12; hit++)
        {
            scene.node.gameObject.SetActive(true);
            Attach(scene.node, player);
            Host.Run(0.04f);
        }
        Assert.Equal(3f, player.audio.pitch);
        // After 1.1 seconds without a hit, the next hit starts again at 1.2.
        Host.Run(1.1f);
        scene.node.gameObject.SetActive(true);
        Attach(scene.node, player);
        Host.Run(0.04f);
        Assert.Equal(1.2f, player.audio.pitch, 3);
    }

    [Fact]
    public void AWhiteSpiritIsAbsorbedFollowsAndExplodesOnASpike()
    {
        Land();
        RunUntil(() => player.hasSpirit, 3f);
        // The absorbed spirit is the only one whose itemState is false.
        SpiritBehavior spirit = Host.FindAll<SpiritBehavior>().Single(s => !s.itemState);
        Host.Run(2.5f);
        // After 2.5 seconds no spirit is left in item state, and the absorbed one trails within 30
        // units.
        Assert.DoesNotContain(Host.FindAll<SpiritBehavior>(), s => s.itemState);
        Assert.InRange(Distance(spirit, player), 0f, 30f);

        // A spike on the spirit explodes it, clears hasSpirit and spawns exactly one NodeExplode;
        // the halo grows within 0.1 seconds and the spirit is gone by 0.4.
        scene.spike.transform.position = spirit.transform.position;
        Host.Step();
        Assert.True(spirit.exploded);
        Assert.False(player.hasSpirit);
        Assert.Single(Host.FindAll<SelfDestroy>(), e => e.gameObject.name == "NodeExplode");
        Host.Run(0.1f);
        Assert.True(spirit.halo.transform.localScale.x > 1f);
        Host.Run(0.3f);
        Assert.True(spirit == null);
    }

    [Fact]
    public void AWhiteSpiritSpawnsEveryIncrementAndUnabsorbedDiesAfterItsTime()
    {
        // Absorb is turned off so the spawned spirit stays unabsorbed.
        scene.absorb.SetActive(false);
        Press();
        RunUntil(() => Host.FindAll<SpiritBehavior>().Count > 0, 4f);
        // One spawn advances ItemDegree by exactly one ItemIncrement.
        Assert.Equal(scene.items.StartDegree + scene.items.ItemIncrement, scene.items.ItemDegree);
        SpiritBehavior spirit = Host.FindAll<SpiritBehavior>()[0];
        // The spirit stands at ItemDegree minus 370°, checked to two decimal places.
        Assert.Equal(scene.items.ItemDegree - 370f, Degrees(spirit.transform.position), 2);
        // An unabsorbed spirit is still alive at 1.2 seconds and gone by 1.3.
        Host.Run(1.2f);
        Assert.True(spirit != null);
        Host.Run(0.1f);
        Assert.True(spirit == null);
    }

    [Fact]
    public void ALockedSpiritMovesToItsSpikeUntilTheSpikeIsGone()
    {
        Land();
        RunUntil(() => player.hasSpirit, 3f);
        SpiritBehavior spirit = Host.FindAll<SpiritBehavior>().Single(s => !s.itemState);
        spirit.targetSpike = scene.spike.transform;
        spirit.targetLocked = true;
        float before = Distance(spirit, scene.spike.transform);
        // In 0.2 seconds a locked spirit closes about 20 units on its spike.
        Host.Run(0.2f);
        Assert.InRange(Distance(spirit, scene.spike.transform), before - 20.5f, before - 19.5f);
        // Once the spike is destroyed, the lock is released within 0.04 seconds.
        Object.Destroy(scene.spike);
        Host.Run(0.04f);
        Assert.False(spirit.targetLocked);
    }

    [Fact]
    public void ATouchedBlueSpiritGivesSevenSecondsOfFullEnergyAndAnUntouchedOneDies()
    {
        Land();
        RunUntil(() => Host.FindAll<BlueSpiritBehavior>().Count > 0, 10f);
        BlueSpiritBehavior blue = Host.FindAll<BlueSpiritBehavior>()[0];
        Attach(blue, player);
        // Two steps after the touch, the blue spirit is gone, energy is at its maximum and
        // flyingCD is between 6.9 and 7.
        Host.Step();
        Host.Step();
        Assert.True(blue == null);
        Assert.Equal(player.energyMax, player.energy);
        Assert.InRange(player.flyingCD, 6.9f, 7f);

        RunUntil(() => Host.FindAll<BlueSpiritBehavior>().Count > 0, 10f);
        blue = Host.FindAll<BlueSpiritBehavior>()[0];
        // An untouched blue spirit survives 1.8 seconds and is gone by 1.9.
        blue.transform.position = new Vector3(0, 1000);
        Host.Run(1.8f);
        Assert.True(blue != null);
        Host.Run(0.1f);
        Assert.True(blue == null);
    }

    [Fact]
    public void OnlyEvilNodesSpeedAndGrowTheChaserWhichKeepsUpToThirtyDegreesBehind()
    {
        EvilController chaser = scene.chaser;
        Host.Step();
        float size = chaser.size;
        // An ordinary node leaves the chaser's size unchanged and speedrate at most 2.
        Attach(scene.node, chaser);
        Host.Step();
        Assert.Equal(size, chaser.size);
        Assert.True(chaser.speedrate <= 2f);

        // An evil node adds sizeIncre to size and lifts speedrate to about 4; the scale follows on
        // the next step.
        Attach(scene.evilNode, chaser);
        Host.Step();
        Assert.Equal(size + chaser.sizeIncre, chaser.size);
        Assert.InRange(chaser.speedrate, 3.9f, 4f);
        Host.Step();
        Assert.Equal(size + chaser.sizeIncre, chaser.transform.localScale.x);
        Assert.Equal(1f, scene.evilParticles.GetComponent<ParticleSystem>().sizeOverLifetime.sizeMultiplier, 3);

        Land();
        float widest = 0;
        // Over 500 frames the chaser stays from 0° to 30° behind the player and must at some point
        // fall more than 29° behind.
        for (int frame = 0; frame < 500; frame++)
        {
            Host.Step();
            Assert.InRange(player.degree - chaser.degree, 0f, 30f);
            widest = Mathf.Max(widest, player.degree - chaser.degree);
        }
        Assert.True(widest > 29f);
    }

    [Fact]
    public void ATouchedItemShrinksAwayAndAnUntouchedOneLastsTwoSpacings()
    {
        // The item holds scale 1 until 0.4 seconds, is shrinking by 0.5, and is gone by 0.9.
        Host.Run(0.4f);
        Assert.Equal(1f, scene.item.transform.localScale.x);
        Host.Run(0.1f);
        Assert.True(scene.item.transform.localScale.x < 1f);
        Host.Run(0.4f);
        Assert.True(scene.item == null);

        Load();
        // Moved out of reach, the item survives 1.2 seconds and is gone by 1.3.
        scene.item.transform.position = new Vector3(0, 1000);
        Host.Run(1.2f);
        Assert.True(scene.item != null);
        Host.Run(0.1f);
        Assert.True(scene.item == null);
    }

    [Fact]
    public void ACloudShrinksWhileThePlayerStaysInside()
    {
        scene.cloud.transform.position = player.transform.position;
        // Half a second inside halves the cloud's scale; after the player leaves, the scale stays
        // at 0.5.
        Host.Run(0.5f);
        Assert.Equal(0.5f, scene.cloud.transform.localScale.x, 3);
        scene.cloud.transform.position = new Vector3(0, 1000);
        Host.Run(0.5f);
        Assert.Equal(0.5f, scene.cloud.transform.localScale.x, 3);
    }
}
