// Stands in for Unity's animation, sound and physics components: Animator, Animation, AnimationCurve,
// AudioSource, AudioClip, Rigidbody, Collider and ParticleSystem.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = string.Empty;
        public float speed = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        // There is no controller: the host plays the state a transition would reach.
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// layerIndex is ignored: every layer reports the one state last passed to Play, where
        /// Unity keeps a state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

        internal override void cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        /// <summary>
        /// Only an exact match counts; Unity's IsName also accepts the layer-qualified path of the
        /// state.
        /// </summary>
        public bool IsName(string name) { return state == name; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public float speed = 1f;
        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
        /// <summary>
        /// fadeLength is ignored and nothing blends: a known name simply becomes the playing one.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { if (states.ContainsKey(animation)) playing = animation; }
        public void Stop() { playing = null; }

        internal override void cloned()
        {
            states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed });
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
        }

        // Hermite between keys, clamped past the ends.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (time >= keys[i + 1].time) i++;
            Keyframe k0 = keys[i], k1 = keys[i + 1];
            float dt = k1.time - k0.time, u = (time - k0.time) / dt, u2 = u * u, u3 = u2 * u;
            return (2 * u3 - 3 * u2 + 1) * k0.value + (u3 - 2 * u2 + u) * k0.outTangent * dt
                + (-2 * u3 + 3 * u2) * k1.value + (u3 - u2) * k1.inTangent * dt;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        float playing_until = float.NegativeInfinity;
        // Not Unity's: the clips played, in order, for the host to read back.
        public List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// volumeScale is ignored; only the clip and how long it plays are recorded.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            played.Add(clip);
            playing_until = Math.Max(playing_until, Time.unscaledTime + clip.length);
        }
        public bool isPlaying { get { return Time.unscaledTime < playing_until; } }

        internal override void cloned() { played = new List<AudioClip>(); }
    }

    // No gravity and no collisions: forces change the velocity, and the velocity moves the body.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddRelativeForce(Vector3 force)
        {
            // Mass is not modelled, so the force acts as on a body of mass one, and the move
            // happens per frame in engine_update rather than in fixed steps.
            if (!isKinematic) velocity = velocity + transform.rotation * force * Time.deltaTime;
        }
        internal override void engine_update()
        {
            if (!isKinematic) transform.position = transform.position + velocity * Time.deltaTime;
        }
    }

    public class Collider : Component { }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startSpeed = 5f;
    }
}
