/*
 * Checks what scene startup and the per-frame code set up: the saved hint index in PlayerPrefs,
 * the effect switch and its saved choice, screen and frame-rate settings per platform, the node
 * pool, and objects that rotate or follow. Load reruns startup, so anything written before it,
 * such as PlayerPrefs or quality settings, is what the start code reads.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// What the scene sets up on load and keeps turning: hints, the metaball switch, the frame rate, the node pool, rotators
// and followers.
public class SettingsTests : SceneTest
{
    [Fact]
    public void EachLoadShowsTheSavedHintAndAdvancesItWrappingAfterTheLast()
    {
        // The fourth hint repeats the first, so three hints take turns; each Load advances the
        // saved index by one.
        foreach (string hint in new[] { "按空格跳跃", "按住空格滑翔", "种子带来能量", "按空格跳跃" })
        {
            Host.Step();
            Assert.Equal(hint, scene.hintText.text);
            Load();
        }

        // A saved index past the end of a list that has since shrunk starts again at the first hint.
        PlayerPrefs.SetInt("hint", 5);
        Load();
        Host.Step();
        Assert.Equal("按空格跳跃", scene.hintText.text);
    }

    [Fact]
    public void TheEffectSwitchSetsTheCameraAndIsHonouredAtTheNextStart()
    {
        Host.Step();
        Assert.True(scene.effect.enabled);
        // effectOff acts at once, with no step: depth-only clearing, camera depth 1, effect
        // disabled.
        scene.effectSwitch.effectOff();
        Assert.Equal((CameraClearFlags.Depth, 1f, false), (scene.mainCamera.clearFlags, scene.mainCamera.depth, scene.effect.enabled));
        // After a reload the saved off choice is applied again.
        Load();
        Host.Step();
        Assert.Equal((CameraClearFlags.Depth, 1f, false), (scene.mainCamera.clearFlags, scene.mainCamera.depth, scene.effect.enabled));

        scene.effectSwitch.effectOn();
        Assert.Equal((CameraClearFlags.Skybox, 0f, true), (scene.mainCamera.clearFlags, scene.mainCamera.depth, scene.effect.enabled));
        Load();
        // Disabling the effect by hand after the load is undone at start, because the saved choice
        // is now on.
        scene.effect.enabled = false;
        Host.Step();
        Assert.True(scene.effect.enabled);
    }

    [Fact]
    public void TheFrameRateIs1280WideAt60FpsWithoutVSyncAndOnIPhoneOnlyVSyncIsOff()
    {
        // These values are set first so the assertions prove that startup overwrote them.
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = -1;
        Load();
        Assert.Equal((1280, 720, 60, 0), (Screen.width, Screen.height, Application.targetFrameRate, QualitySettings.vSyncCount));

        // On iPhone the resolution is 1920x1080, the frame-rate target stays at -1 and only vSync
        // is changed.
        Host.SetPlatform(RuntimePlatform.IPhonePlayer);
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = -1;
        Load();
        Assert.Equal((1920, 1080, -1, 0), (Screen.width, Screen.height, Application.targetFrameRate, QualitySettings.vSyncCount));
    }

    [Fact]
    public void ThePoolHandsOutItsInactiveCopiesInTurnThenNewOnes()
    {
        Host.Step();
        GameobjectPooler pooler = scene.pooler;
        // After one step, the static current refers to the scene's pooler.
        Assert.Same(pooler, GameobjectPooler.current);
        // Draws exactly queueNodeAmount nodes: all distinct, inactive, parented to the pooler, and
        // none of them the nodeObject template.
        GameObject[] pooled = Enumerable.Range(0, pooler.queueNodeAmount).Select(_ => pooler.GetQueueedNode()).ToArray();
        Assert.Equal(pooler.queueNodeAmount, pooled.Distinct().Count());
        Assert.All(pooled, node => Assert.True(!node.activeSelf && node.transform.parent == pooler.transform && node != pooler.nodeObject));
        // One request past that count returns a new object with no parent.
        GameObject extra = pooler.GetQueueedNode();
        Assert.DoesNotContain(extra, pooled);
        Assert.True(extra.transform.parent == null && extra != pooler.nodeObject);
    }

    [Fact]
    public void RotatorsTurnAndFollowersAlign()
    {
        Host.Run(1f);
        // After one second the obstacle stands at 20°, the rotator at -30° and the faux object at
        // 45°, each within 0.1°.
        Assert.InRange(UpAngle(scene.obstacle), 19.9f, 20.1f);
        Assert.InRange(UpAngle(scene.rotator), -30.1f, -29.9f);
        // The rotator's position field mirrors its transform.
        Assert.Equal(scene.rotator.position, scene.rotator.transform.position);
        Assert.InRange(UpAngle(scene.fauxObject), 44.9f, 45.1f);

        Land();
        // Once the player has passed 90°, the moon's angle must match the player's within 0.1°.
        RunUntil(() => player.degree > 90f, 1f);
        Assert.InRange(UpAngle(scene.moon), UpAngle(player) - 0.1f, UpAngle(player) + 0.1f);
        Assert.True(UpAngle(player) > 80f);
    }
}
