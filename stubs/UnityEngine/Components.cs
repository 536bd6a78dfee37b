// Stand-in for the Unity engine: cameras, lights, renderers, text meshes, animators, audio and the
// other scene components the game's scripts touch. Nothing is drawn or heard: each keeps the state
// that the scripts set, which the host program prints as the screen.
using System.Linq;

namespace UnityEngine
{
    /// <summary>Blank placeholder art: a sprite, material or texture known by its name only.</summary>
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        /// <summary>The world point shown at a screen pixel, position.z in front of the camera, for
        /// an orthographic view: orthographicSize is half the screen's height in world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            return transform.position + transform.right * ((position.x - Screen.width / 2f) * unit)
                + transform.up * ((position.y - Screen.height / 2f) * unit) + transform.forward * position.z;
        }

        /// <summary>The first enabled camera tagged MainCamera in the loaded scene.</summary>
        public static Camera main
        {
            get
            {
                return Runtime.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;

        /// <summary>The renderer's own material, made on first use as Unity does.</summary>
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Runtime.Log("animator " + gameObject.name + ": " + name); }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.black;
        public Rect pixelInset;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>A phone screen in landscape.</summary>
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout = -2;
    }
}
