// Stand-in for the game engine's audio: sources record what they were asked to play; there is
// no sound. Not the engine; see README.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; played.Add(clip); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { played.Add(c); }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }
}
