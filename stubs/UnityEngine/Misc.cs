// Stand-in for the Unity engine, which is not rebuilt here: random numbers, angles, the log, the data
// folder, sprites, sounds (no sound device: a play is only recorded) and the UI parts the scripts use.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // Uniform between a and b, whichever is larger.
        public static float Range(float a, float b) { return a + (float)random.NextDouble() * (b - a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        // The shorter turn from current to target, in degrees from -180 to 180.
        public static float DeltaAngle(float current, float target)
        {
            float d = (target - current) % 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        // Where the game keeps its files; the host may point it elsewhere.
        public static string persistentDataPath { get; set; } = Path.GetTempPath();
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
