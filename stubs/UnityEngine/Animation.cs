// Stand-in for Unity's Animation, AnimationState, AnimationClip and AnimationEvent: named states that only keep time (no skinning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationEvent
    {
        public float time, floatParameter;
        public string functionName, stringParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public class AnimationClip : Object
    {
        internal static Dictionary<string, AnimationClip> shared = new Dictionary<string, AnimationClip>();
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length = 1f, frameRate = 30f;
        public WrapMode wrapMode;
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        internal Animation owner;
        public string name;
        public AnimationClip clip;
        public float time, speed = 1f, weight = 1f;
        public WrapMode wrapMode;
        public int layer;
        public bool enabled;
        public AnimationBlendMode blendMode;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
        /// <summary>
        /// Mixing transforms are ignored in this stub; Unity limits the state to the given bones.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
        internal AnimationState Copy(Animation a) { var s = (AnimationState)MemberwiseClone(); s.owner = a; return s; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        List<string> queue = new List<string>();
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;

        internal override void OnWake() { if (playAutomatically && clip != null) Play(); }
        internal override void OnCloned()
        {
            states = states.Select(s => s.Copy(this)).ToList();
            queue = new List<string>(queue);
        }
        public AnimationState this[string name]
        {
            get
            {
                var s = states.Find(x => x.name == name);
                if (s != null) return s;
                // An unknown name gives a new state here, backed by a shared clip of that name, so
                // Play and CrossFade always find something; Unity gives null for a name with no
                // clip.
                if (!AnimationClip.shared.TryGetValue(name, out var c)) AnimationClip.shared[name] = c = new AnimationClip { name = name };
                return AddState(c, name);
            }
        }
        AnimationState AddState(AnimationClip c, string name)
        {
            var s = new AnimationState { owner = this, name = name, clip = c, wrapMode = c.wrapMode };
            states.Add(s);
            return s;
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(x => x.name == newName);
            AddState(clip, newName);
        }
        public void RemoveClip(string name) { states.RemoveAll(x => x.name == name); }
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { var s = states.Find(x => x.name == name); return s != null && s.enabled; }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { string n = clip != null ? clip.name : states.Count > 0 ? states[0].name : null; return n != null && Play(n, mode); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var s = this[animation];
            foreach (var o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Stop(o);
            if (!s.enabled) s.time = 0;
            s.enabled = true; s.weight = 1f;
            return true;
        }
        /// <summary>
        /// A cross-fade plays at once here, and every fadeLength is ignored; Unity fades the other
        /// states out over that time.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        /// <summary>
        /// The weight jumps to targetWeight at once in this stub; Unity moves it there over
        /// fadeLength.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            var s = this[animation];
            if (!s.enabled) s.time = 0;
            s.enabled = true; s.weight = targetWeight;
        }
        /// <summary>
        /// The queued cross-fades neither fade nor take the PlayMode given; Unity fades into the
        /// queued state.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue); }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            var s = this[animation];
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else this.queue.Add(animation);
            return s;
        }
        public void Stop() { foreach (var s in states) Stop(s); queue.Clear(); }
        public void Stop(string name) { var s = states.Find(x => x.name == name); if (s != null) Stop(s); }
        static void Stop(AnimationState s) { s.enabled = false; s.time = 0; }
        public void Rewind() { foreach (var s in states) s.time = 0; }
        public void Rewind(string name) { this[name].time = 0; }
        /// <summary>
        /// An empty body: Unity applies the current state times to the object here.
        /// </summary>
        public void Sample() { }

        internal override void Tick(float dt)
        {
            if (!_enabled) return;
            foreach (var s in states.ToArray())
            {
                if (!s.enabled) continue;
                float a = s.time, len = s.length;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                bool loops = w == WrapMode.Loop || w == WrapMode.PingPong;
                foreach (var e in s.clip.events.ToArray())
                {
                    float t = e.time;
                    if (loops && len > 0 && a > t) t += (float)Math.Ceiling((a - t) / len) * len;
                    for (; t >= a && t < s.time; t += len)
                    {
                        Engine.Send(_gameObject, e.functionName, e.stringParameter, e.stringParameter != null, SendMessageOptions.DontRequireReceiver);
                        if (!loops || len <= 0) break;
                    }
                }
                if (destroyed) return;
                if (s.time >= len && !loops)
                {
                    if (w == WrapMode.ClampForever) s.time = len; else Stop(s);
                }
            }
            if (queue.Count > 0 && !isPlaying) { string n = queue[0]; queue.RemoveAt(0); Play(n); }
        }
    }
}
