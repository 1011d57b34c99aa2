// Plain stand-in for the Unity engine, written for this project's callers:
// AudioSource and AudioClip; nothing is heard, playing lasts the clip's length in Time.time.
using System;
using System.Text;

namespace UnityEngine
{
    /// <summary>Sound clip; its length comes from the WAV header.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Clip named name from WAV bytes: data size / byte rate seconds (0 when not a WAV).</summary>
        internal static AudioClip FromWav(string name, byte[] wav)
        {
            var clip = new AudioClip { name = name };
            int byteRate = 0;
            for (int i = 12; wav.Length >= 12 && Encoding.ASCII.GetString(wav, 0, 4) == "RIFF" && i + 8 <= wav.Length; )
            {
                string id = Encoding.ASCII.GetString(wav, i, 4);
                int size = BitConverter.ToInt32(wav, i + 4);
                if (id == "fmt " && i + 20 <= wav.Length)
                {
                    byteRate = BitConverter.ToInt32(wav, i + 16);
                }
                else if (id == "data" && byteRate > 0)
                {
                    clip.length = (float)size / byteRate;
                    break;
                }
                i += 8 + size + (size & 1);
            }
            return clip;
        }
    }

    /// <summary>Plays a clip: isPlaying until Stop, or until the clip's length has passed (unless looping).</summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get { return _playing && clip != null && (loop || Time.time - _startTime < clip.length); }
        }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
