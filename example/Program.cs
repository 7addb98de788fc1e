// Unity's part: loads the main scene into the engine stand-in, runs it for the seconds given with the input given,
// and prints what the scripts did, a line a second of game time.
// dotnet run --project example -- SECONDS [space@A-B]... [touch@A-B]... [touch@A-B@X,Y]...
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityHost;

static class Program
{
    static int Main(string[] args)
    {
        // Without a readable first argument it prints usage and exits with code 2; the invariant
        // culture makes "1.5" parse in any locale.
        if (args.Length == 0 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- SECONDS [space@A-B]... [touch@A-B]... [touch@A-B@X,Y]...");
            return 2;
        }
        Console.OutputEncoding = Encoding.UTF8;
        // Each further argument splits at '@' into kind, an A-B range in seconds and an optional
        // X,Y point; one without '@' throws here, before the scene loads.
        var holds = args.Skip(1).Select(a => a.Split('@')).Select(p => (
            kind: p[0],
            from: float.Parse(p[1].Split('-')[0], CultureInfo.InvariantCulture),
            to: float.Parse(p[1].Split('-')[1], CultureInfo.InvariantCulture),
            at: p.Length > 2 ? p[2].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : null)).ToList();

        MainScene scene = MainScene.Load();
        // 10 seconds gives 500 frames; frame n is at time n × 0.02.
        int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
        for (int frame = 1; frame <= frames; frame++)
        {
            // A hold shorter than a frame still lasts one frame, so that it is a press.
            float t = frame * Time.fixedDeltaTime;
            // The 1e-4 margin absorbs float error: space@1-1 covers t = 1.0 (frame 50) but not t =
            // 1.02 (frame 51).
            bool Held((string kind, float from, float to, float[] at) h) => t >= h.from - 1e-4f && t < Math.Max(h.to, h.from + Time.fixedDeltaTime) - 1e-4f;
            // PressKey marks a key down only when it was not already held, so GetKeyDown fires on
            // the first held frame alone.
            if (holds.Any(h => h.kind == "space" && Held(h))) Host.PressKey(KeyCode.Space);
            else Host.ReleaseKey(KeyCode.Space);
            var touch = holds.FirstOrDefault(h => h.kind == "touch" && Held(h));
            // With no hold covering t, FirstOrDefault gives a default tuple whose kind is null; a
            // touch without a point lands at the screen centre, 960,540 at 1920×1080.
            if (touch.kind == null) Host.LiftTouch();
            else Host.PutTouch(touch.at == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : new Vector2(touch.at[0], touch.at[1]));
            Host.Step();
            // 50 frames of 0.02 s make one second of game time.
            if (frame % 50 == 0) Console.WriteLine(Describe(scene));
        }
        return 0;
    }

    static string Describe(MainScene s)
    {
        PlayerController p = s.player;
        EvilController c = s.chaser;
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F0}s started={1} landed={2} gameover={3} | R={4:F1} degree={5:F0} lap={6} energy={7:F1} flyingCD={8:F1} hasSpirit={9} pitch={10:F1} | " +
            "season={11} month={12} year={13} | chaser degree={14:F0} speedrate={15:F2} size={16:F1} | camera size={17:F1} | " +
            "white spirits={18} blue spirits={19} | {20} | {21} | {22}",
            Time.time, p.started, p.landed, s.levelManager.gameover, p.R, p.degree, p.lap, p.energy, p.flyingCD, p.hasSpirit, p.audio.pitch,
            s.seasons.season, s.seasons.month, s.seasons.year, c.degree, c.speedrate, c.size, s.mainCamera.orthographicSize,
            Host.FindAll<SpiritBehavior>().Count, Host.FindAll<BlueSpiritBehavior>().Count, s.energyText.text, s.journeyText.text, s.hintText.text);
    }
}
