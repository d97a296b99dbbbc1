// Stand-in for the members of Unity's UnityEngine that the game scripts call, and the few that
// the host in example/ needs to drive them. Unity is the host engine and is not rebuilt: there is
// no physics, renderer or audio engine here. The host builds the objects of the scene, says which
// keys are held, advances the clock and shows the texts that GUI.Label kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Normalize()
        {
            float magnitude = (float)Math.Sqrt(x * x + y * y);
            this = magnitude > 1E-05f ? new Vector2(x / magnitude, y / magnitude) : new Vector2(0, 0);
        }

        public static Vector2 operator *(Vector2 vector, float factor)
        {
            return new Vector2(vector.x * factor, vector.y * factor);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public class GUIStyle
    {
    }

    public class Material
    {
        public Color color;
    }

    public class Texture2D
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class GameObject
    {
        // The objects of the scene, in the order in which the host made them.
        public static readonly List<GameObject> scene = new List<GameObject>();

        public string name;
        public bool active = true;
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

        /// <summary>
        /// Unlike Unity's Find, which returns only active objects, this stub also returns an
        /// inactive object: the first one made with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.Find(found => found.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(type.IsInstanceOfType).ToArray();
        }

        /// <summary>
        /// Only this object's flag changes. Unity also sets the flag on child objects, which the
        /// stub does not have.
        /// </summary>
        public void SetActiveRecursively(bool state)
        {
            active = state;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public Renderer renderer => gameObject.renderer;

        public AudioSource audio => gameObject.audio;

        public bool active
        {
            get => gameObject.active;
            set => gameObject.active = value;
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Component
    {
        // No audio device: a sound is over as soon as it is played.
        public bool isPlaying => false;

        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public static class GUI
    {
        // The texts drawn this frame, for the host to show.
        public static readonly List<string> texts = new List<string>();

        /// <summary>
        /// The position and style are ignored and nothing is drawn; the text is only kept.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            texts.Add(text);
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool showCursor = true;
    }

    public static class Time
    {
        // Advanced by the host, frame by frame.
        public static float realtimeSinceStartup;
    }

    public static class Input
    {
        // The names of the keys that the host says are held this frame.
        public static readonly HashSet<string> held = new HashSet<string>();

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key.ToString().ToLowerInvariant());
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float value)
        {
            return (int)Math.Floor(value);
        }

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        /// <summary>
        /// The result here stays below max, while Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Application
    {
        public static bool isQuitting;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }

        /// <summary>
        /// Unlike Unity, which closes the player, this only raises the flag that the host's loop
        /// checks.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
        }
    }
}
