// Stand-in for Unity's audio (AudioClip, AudioSource, UnityEngine.Audio.AudioMixer): timing and values only, no sound output.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank clip: no sound file is read, so its length is 0.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; }
    }

    /// <summary>
    /// Plays its clip for the clip's length in unscaled game time, as Unity's audio goes on while
    /// timeScale is 0.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool playing;
        private float playedTime;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            playedTime = 0f;
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            playedTime += Time.unscaledDeltaTime;
            if (playedTime >= clip.length)
            {
                playing = false;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
