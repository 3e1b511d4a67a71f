// Stand-in for Unity's assets and built-in components. No renderer, physics or audio output: cameras, renderers,
// materials, rigidbodies, colliders and audio sources hold their values and do nothing else; an animator plays its
// current state as a blank one-second clip, so that its normalized time advances.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }
    public class Texture2D : Texture
    {
        private Func<int, int, Color> pixels = (x, y) => Color.clear;
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Copies the screen's pixels in source to (destX, destY) of this texture (see Engine.ScreenPixels).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Func<int, int, Color> screen = Engine.ScreenPixels;
            int dx = (int)source.x - destX, dy = (int)source.y - destY;
            pixels = (x, y) => screen(x + dx, y + dy);
        }
        public Color GetPixel(int x, int y) { return pixels(x, y); }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material() { }
        public Material(Shader shader) { name = shader.name; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public void SetColor(string prop, Color value) { colors[prop] = value; }
        public Color GetColor(string prop) { return colors.TryGetValue(prop, out Color c) ? c : Color.white; }
        public void SetFloat(string prop, float value) { floats[prop] = value; }
        public float GetFloat(string prop) { return floats.TryGetValue(prop, out float f) ? f : 0f; }
    }

    public class Renderer : Component
    {
        private Material mat;
        public bool enabled { get; set; } = true;
        public Material material
        {
            get { if (mat == null) mat = new Material { name = name }; return mat; }
            set { mat = value; }
        }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public enum DepthTextureMode { None = 0, Depth = 1 }
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Engine.AllSceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
        public DepthTextureMode depthTextureMode { get; set; }
        // A plain linear view: one world unit is a hundredth of the screen height, centred on the camera.
        private float Scale { get { return Screen.height / 100f; } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * Scale + Screen.width / 2f, (p.y - c.y) * Scale + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / Scale + c.x, (s.y - Screen.height / 2f) / Scale + c.y, s.z + c.z);
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }
    public class Animator : Behaviour
    {
        private double played;
        private double mark = Time.timeAsDouble;
        private float rate = 1f;
        public float speed
        {
            get { return rate; }
            set { Sync(); rate = value; }
        }
        private void Sync()
        {
            double now = Time.timeAsDouble;
            if (enabled) played += (now - mark) * rate;
            mark = now;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Sync();
            return new AnimatorStateInfo { normalizedTime = (float)played };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Nothing to load without audio: the clip is ready.</summary>
        public bool LoadAudioData() { return true; }
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.VelocityChange ? force
                : mode == ForceMode.Acceleration ? force * Time.deltaTime : force / mass * Time.deltaTime;
        }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) * 2f;
                return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r));
            }
        }
    }

    /// <summary>What OnCollisionEnter receives: the other object, as the host or a test delivers it.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
        public Vector3 point { get; internal set; }
    }
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        /// <summary>No physics scene here: a ray hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            return false;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray, out hit); }
    }
    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public static class RenderSettings
    {
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
    }
    public static class DynamicGI { public static void UpdateEnvironment() { } }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}
