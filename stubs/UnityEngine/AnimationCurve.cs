// Stand-in for UnityEngine.AnimationCurve, Keyframe and WrapMode: Evaluate is Unity's Hermite interpolation, clamped at the ends
// or repeated after the last key by postWrapMode.
using System;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode postWrapMode;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            // Times before the first key always give that key's value here; Unity applies
            // preWrapMode there, which this stub lacks.
            if (time <= keys[0].time) return keys[0].value;
            int last = keys.Length - 1;
            float start = keys[0].time, length = keys[last].time - start;
            if (time > keys[last].time && length > 0f && (postWrapMode == WrapMode.Loop || postWrapMode == WrapMode.PingPong))
            {
                float w = (time - start) % (postWrapMode == WrapMode.Loop ? length : 2f * length);
                time = start + (w > length ? 2f * length - w : w);
            }
            if (time >= keys[last].time) return keys[last].value;
            int i = 0;
            while (keys[i + 1].time < time) i++;
            Keyframe k0 = keys[i], k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
        }
    }
}
