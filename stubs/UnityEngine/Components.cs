// Stand-in for the Unity engine: the parts with no device behind them. They keep what the scripts set,
// for the host to read, and write a line to the console where Unity would play or log something.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        [NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public string trigger;
        [NonSerialized] public string state;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            trigger = name;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("Sound: " + gameObject.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    // Loops once played, as Unity's does by default, so a second Play changes nothing.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!isPlaying)
            {
                isPlaying = true;
                Console.WriteLine("Particles: " + gameObject.name);
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Log: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        // Rays and gizmos are drawn in the editor only.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
