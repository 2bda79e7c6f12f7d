// Stand-in for the Unity engine: keys, the application, the screen and chance. The host holds the
// keys down. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return Enum.TryParse(name, true, out KeyCode key) && GetKey(key);
        }

        // For the host: holds a key down or lets it go.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }
    }

    public static class Application
    {
        // For the host, which ends the program once this is set.
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // max is left out.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
