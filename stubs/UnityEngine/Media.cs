// A stand-in for the Unity engine: sound and screen. Where Unity would play or show something, one
// short line is written to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // Plays from Play until Stop or until the clip's length has passed.
    public class AudioSource : Component
    {
        public AudioClip clip;
        bool playing;
        double startTime;

        /// <summary>
        /// There is no loop setting: isPlaying turns false once clip.length seconds of engine time
        /// have passed, while Unity can loop a clip.
        /// </summary>
        public bool isPlaying => playing && Engine.time - startTime < clip.length;

        public void Play()
        {
            playing = true;
            startTime = Engine.time;
            Console.WriteLine(gameObject.name + " plays " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys;

        public Color Evaluate(float time)
        {
            GradientColorKey[] k = colorKeys;
            if (time <= k[0].time)
            {
                return k[0].color;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    float f = (time - k[i - 1].time) / (k[i].time - k[i - 1].time);
                    Color a = k[i - 1].color, b = k[i].color;
                    return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
                }
            }
            return k[k.Length - 1].color;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public AudioMixer(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Accepts and stores any name and always returns true, whereas Unity returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            Console.WriteLine(this.name + " " + name + " = " + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.UI
{
    // Writes the text, with its object's name, whenever it is set.
    public class Text : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Console.WriteLine(gameObject.name + ": " + value);
            }
        }
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Slider : Component
    {
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }

        public float normalizedValue => current / maxValue;
    }
}

namespace TMPro
{
    // The stand-in writes this text the same way as UnityEngine.UI.Text.
    public class TextMeshProUGUI : UnityEngine.UI.Text
    {
    }
}
