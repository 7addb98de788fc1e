using System;
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

// The engine stand-in holds one scene a process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the main scene as the example builds it, with its own saved preferences and a fixed Random seed.
public abstract class SceneTest : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("scene-test").FullName;
    protected MainScene scene;
    protected PlayerController player => scene.player;

    protected SceneTest()
    {
        Host.PlayerPrefsPath = Path.Combine(folder, "PlayerPrefs.txt");
        Host.LogPath = Path.Combine(folder, "Player.log");
        Host.SetPlatform(RuntimePlatform.LinuxPlayer);
        Load();
    }

    // Loads the scene again, as the next start of the game would.
    protected void Load()
    {
        Host.SetScreen(1920, 1080);
        UnityEngine.Random.InitState(7);
        scene = MainScene.Load();
    }

    protected static void Press()
    {
        Host.PressKey(KeyCode.Space);
        Host.Step();
        Host.ReleaseKey(KeyCode.Space);
    }

    protected void Land()
    {
        Press();
        RunUntil(() => player.landed, 5f);
        Host.Step();
    }

    protected static void RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Time.fixedDeltaTime)
        {
            Assert.True(t < seconds, "it did not happen in time");
            Host.Step();
        }
    }

    // Puts an object on another, moving with it, so that they touch in the next physics step.
    protected static void Attach(Component thing, Component to)
    {
        thing.transform.parent = to.transform;
        thing.transform.localPosition = Vector3.zero;
    }

    protected static float Distance(Component a, Component b) => (a.transform.position - b.transform.position).magnitude;

    // Degrees clockwise from the top: of a point around the planet, or of where an object's up points.
    protected static float Degrees(Vector3 v) => Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
    protected static float UpAngle(Component c) => Degrees(c.transform.up);

    public void Dispose() => Directory.Delete(folder, true);
}
