// A stand-in for the Unity engine's renderers, animator, audio and particles: nothing is drawn or heard; each keeps
// the state that the game's scripts set on it, so that the host and the tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    public class RuntimeAnimatorController : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        // A trigger stays set: GetBool reads it as true.
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is true;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;

        internal override Component CopyFields()
        {
            Animator copy = (Animator)base.CopyFields();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float pitch = 1f;

        // A disabled source does not play.
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        float emittingSince;
        float multiplier = 1f;

        // One particle is emitted a frame while playing; Clear removes the live ones.
        public int particleCount => isPlaying ? (int)((Time.time - emittingSince) / Time.fixedDeltaTime) : 0;

        public void Play()
        {
            if (!isPlaying) emittingSince = Time.time;
            isPlaying = true;
        }

        public void Clear() => emittingSince = Time.time;

        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule { system = this };

        // Like Unity's module structs, it writes through to its system.
        public struct SizeOverLifetimeModule
        {
            internal ParticleSystem system;
            public float sizeMultiplier { get => system.multiplier; set => system.multiplier = value; }
        }
    }

    public class ParticleSystemRenderer : Component
    {
        public Material material;
    }
}
