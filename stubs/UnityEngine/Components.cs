// Stand-in for the Unity engine: rendering, animation, audio, resources, input and UI, all plain:
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        public void SetColor(string name, Color value) => color = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override void Cloned() => material = new Material { color = material.color };
    }

    public class SpriteRenderer : Renderer { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Loads a file from the Resources folder beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0) return null;
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(files[0])) : new Sprite();
            asset.name = Path.GetFileName(path);
            return asset as T;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds the current state and parameters; no clips exist, so the scene lists which
    /// method each state calls and when, and the stand-in sends it.</summary>
    public class Animator : Behaviour
    {
        string state;
        float stateTime;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        List<(string state, float time, string method)> events = new List<(string, float, string)>();

        /// <summary>The state that each enabling starts in.</summary>
        public const string Entry = "Entry";

        public void AddEvent(string state, float time, string methodName) => events.Add((state, time, methodName));
        public void Play(string stateName) => Play(stateName, 0, 0);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = 0;
            Fire(-1);
        }

        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        /// <summary>A bool parameter turning true enters the state of that name.</summary>
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was) Play(name);
        }

        internal override void Cloned()
        {
            base.Cloned();
            parameters = new Dictionary<string, object>();
        }

        void OnEnable() => Play(Entry);

        void Update()
        {
            float before = stateTime;
            stateTime += Time.deltaTime;
            Fire(before);
        }

        void Fire(float after)
        {
            string current = state;
            foreach (var e in events.ToArray())
                if (e.state == current && e.time > after && e.time <= stateTime && state == current) gameObject.SendMessage(e.method);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double startedAt = -1;

        public void Play() => startedAt = Time.unscaled;
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.unscaled - startedAt < clip.length);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Space, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static KeyCode[] keys = new KeyCode[0];

        /// <summary>Sets this frame's touches and the keys pressed down in it.</summary>
        public static void Set(Touch[] frameTouches, params KeyCode[] keysDown)
        {
            touches = frameTouches;
            keys = keysDown;
        }

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool anyKeyDown => keys.Length > 0;
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(keys, key) >= 0;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
