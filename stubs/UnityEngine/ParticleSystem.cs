// Stand-in for UnityEngine.ParticleSystem: emits nothing; isPlaying follows Play/Stop; modules hold values.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public Vector3 scale { get { return system.shapeScale; } set { system.shapeScale = value; } }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startSize { get { return system.startSize; } set { system.startSize = value; } }
        }

        Vector3 shapeScale = Vector3.one;
        MinMaxCurve startSize = 1f;
        [System.NonSerialized] bool playing;

        public ShapeModule shape => new ShapeModule { system = this };
        public MainModule main => new MainModule { system = this };
        public bool isPlaying => playing;
        public bool isEmitting => playing;

        public void Play() { playing = true; }
        /// <summary>
        /// Here isPlaying turns false at once, while in Unity Stop only ends emission and isPlaying
        /// stays true until live particles die.
        /// </summary>
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }
}
