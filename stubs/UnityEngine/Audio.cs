// Stand-in for the Unity engine's sound, not the engine: a sound that plays is printed with its
// clip's name, one line each.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float pitch = 1;
        public float volume = 1;
        public float spatialBlend = 1;
        bool playing;
        float startTime;

        /// <summary>
        /// From Play until Stop, or until the clip's length has run when not looping.
        /// </summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.unscaledTime - startTime < clip.length); }
        }

        public void Play()
        {
            if (clip != null)
            {
                playing = true;
                startTime = Time.unscaledTime;
                Sound(clip);
            }
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Sound(oneShot);
        }

        void Sound(AudioClip sound)
        {
            if (sound != null && !mute && AudioListener.volume > 0)
            {
                Console.WriteLine("sound: " + sound.name);
            }
        }
    }
}
