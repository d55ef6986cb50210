// Stand-in for the Unity engine's services and plain components: time, input, saved ints, scenes,
// resources, the log, the camera, 2D bodies and colliders, sprites and sound. Nothing is drawn, no
// physics runs (the start delivers contacts), and a sound that plays is printed as a line.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always one sixtieth of a second, unlike Unity, which gives the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>Mouse button 0 and Escape, as the start sets them for each frame.</summary>
    public static class Input
    {
        internal static bool down;
        internal static bool held;
        internal static bool up;
        internal static bool escape;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
    }

    /// <summary>Ints kept as "key value" lines in PlayerPrefs.txt in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split(' ');
                            values[parts[0]] = int.Parse(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            Values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + " " + pair.Value);
            }
            // Writes the whole file on every SetInt, unlike Unity, which keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath { get; internal set; }
        public static bool isQuitting { get; internal set; }

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void Quit()
        {
            isQuitting = true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object[]> prefabs = new Dictionary<string, Object[]>();

        public static Object[] LoadAll(string path)
        {
            // An unknown path throws KeyNotFoundException here, unlike Unity, which returns an
            // empty array.
            return prefabs[path];
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public class HideInInspector : System.Attribute
    {
    }

    /// <summary>Orthographic, 720 x 1280 pixels, one world unit from the middle to the top edge.</summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float aspect = 720f / 1280;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / 720 * 2 - 1) * aspect, centre.y + position.y / 1280 * 2 - 1, centre.z + position.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once by force times 0.02, unlike Unity, which applies the force
            // in the next physics step and divides it by the body's mass.
            velocity = velocity + force * 0.02f;
        }
    }

    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance;
        public float frequency;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Debug.Log("play " + clip.name);
        }
    }
}
