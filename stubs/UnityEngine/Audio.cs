// Stand-ins for UnityEngine.AudioSource, AudioClip and AudioReverbZone: values only, nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioReverbZone : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public bool loop;
        [System.NonSerialized] bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }
}

namespace UnityEngine.Audio
{
    // The scripts import this namespace; the mixer is its one type.
    public class AudioMixer : Object { }
}
