// A stand-in for the Unity engine's modules that the scripts in src/ call: maths, time, input,
// cameras and rays, audio, resources, the cursor and logging. Nothing is drawn and no sound plays.
using System;
using System.IO;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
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

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        internal float[] ToArray()
        {
            return new[] { x, y, z };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
    }

    public static class Time
    {
        public static float timeSinceLevelLoad { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
        O
    }

    public static class Input
    {
        internal static bool click;
        internal static KeyCode? key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && click;
        }

        public static bool GetKeyDown(KeyCode k)
        {
            return key == k;
        }

        /// <summary>
        /// Unlike Unity, where GetKey stays true for as long as a key is held, here it is true only
        /// in the one frame that Host.Press set up, the same as GetKeyDown.
        /// </summary>
        public static bool GetKey(KeyCode k)
        {
            return key == k;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            Host.Quitted = true;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public class Camera : Component
    {
        public float fov = 60;

        public static Camera main
        {
            // Unity's Camera.main is the first enabled camera tagged MainCamera; this stub takes
            // the camera of the first active object that has one, in creation order, with no tag
            // check.
            get { return Host.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>
        /// From the camera's position through the pixel, looking along +z over the fixed screen,
        /// with fov the vertical angle.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            // The ray ignores the camera's rotation and uses the fixed 800 by 600 screen, where
            // Unity turns it with the camera and uses the real screen size; at the centre pixel
            // (400, 300) the direction is exactly (0, 0, 1).
            float unit = (float)Math.Tan(fov * Math.PI / 360) / (Host.ScreenHeight / 2);
            float x = (pixel.x - Host.ScreenWidth / 2) * unit;
            float y = (pixel.y - Host.ScreenHeight / 2) * unit;
            float length = (float)Math.Sqrt(x * x + y * y + 1);
            return new Ray { origin = transform.position, direction = new Vector3(x, y, 1) * (1 / length) };
        }
    }

    public class BoxCollider : Component
    {
        /// <summary>
        /// Hits this unit box alone, scaled by its object's and parents' localScale and centred on
        /// its position, within maxDistance along the ray.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // Unlike Unity's BoxCollider, which has its own size, centre and rotation, this box
            // has no rotation or offset and fills in only hit.distance.
            hit = new RaycastHit();
            float[] size = transform.localScale.ToArray();
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                float[] s = t.localScale.ToArray();
                size = size.Select((h, i) => h * s[i]).ToArray();
            }
            float[] origin = ray.origin.ToArray();
            float[] direction = ray.direction.ToArray();
            float[] centre = transform.position.ToArray();
            float near = 0;
            float far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float low = centre[i] - Math.Abs(size[i]) / 2 - origin[i];
                float high = centre[i] + Math.Abs(size[i]) / 2 - origin[i];
                if (direction[i] == 0)
                {
                    if (low > 0 || high < 0)
                    {
                        return false;
                    }
                    continue;
                }
                near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
                far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
            }
            hit.distance = near;
            return near <= far;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays no sound: Play and Stop set isPlaying.
    /// </summary>
    public class AudioSource : Component
    {
        float vol = 1;

        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp(value, 0, 1); }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Builds an original, outside the scene, from Resources/NAME.prefab beside the program:
        /// one component type name a line.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject original = new GameObject(path, null, false);
            // A missing file throws here, where Unity's Resources.Load returns null.
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line.Trim())).First(t => t != null);
                original.Attach(GameObject.Inspect((Component)Activator.CreateInstance(type)));
            }
            return original;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>
    /// The log goes to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }
    }

    /// <summary>
    /// Draws nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
