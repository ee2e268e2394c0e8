// Engine stand-in (plain): the built-in components and assets that src/ uses. Nothing is drawn and no
// sound is played: they hold their values and record the calls made on them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Views and overlaps use axis-aligned x–y boxes only, for an unrotated orthographic camera.
    /// </summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object
    {
        readonly string _text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _text = text; }
        public string text => _text;
    }
    public class Material : Object
    {
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        /// <summary>
        /// The name argument is ignored, as in SetTextureScale below, whereas Unity sets the named
        /// texture.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 v) => mainTextureOffset = v;
        public void SetTextureScale(string name, Vector2 v) => mainTextureScale = v;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.live && c.CompareTag("MainCamera"));
        float Aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Unlike Unity, camera rotation and projection mode are ignored, so the view is always
        /// orthographic and axis-aligned.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (s.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect,
                               p.y + (s.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2 * orthographicSize * Aspect) + 0.5f) * Screen.width,
                               ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        /// <summary>
        /// Unity takes bounds from the drawn mesh or sprite, but here they are the position with
        /// the lossy scale as their size.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 p) => positions[index] = p;
    }

    /// <summary>Records SetTrigger. Its animation events (from the prefab or scene file) are
    /// counted from when it is enabled on an active object; each calls that method on the object's scripts.</summary>
    public class Animator : Behaviour
    {
        public List<(float time, string method)> events = new List<(float, string)>();
        public List<string> calls = new List<string>();
        public float speed = 1;
        [NonSerialized] float since;
        [NonSerialized] int fired;

        public void SetTrigger(string name) => calls.Add("SetTrigger " + name);

        internal override void OnLive() { since = 0; fired = 0; }
        internal void Tick()
        {
            since += Time.deltaTime * speed;
            var due = events.OrderBy(e => e.time).ToList();
            while (fired < due.Count && due[fired].time <= since && live && !destroyed)
                Engine.SendToObject(gameObject, due[fired++].method, null);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public float lastOneShotVolume;
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; lastOneShotVolume = volumeScale; }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal abstract Bounds WorldBounds();
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Bounds WorldBounds()
        {
            var t = transform;
            var pts = new[] { new Vector3(-1, -1), new Vector3(1, -1), new Vector3(-1, 1), new Vector3(1, 1) }
                .Select(c => t.TransformPoint(new Vector3(offset.x + c.x * size.x / 2, offset.y + c.y * size.y / 2, 0))).ToList();
            Vector3 min = new Vector3(pts.Min(p => p.x), pts.Min(p => p.y)), max = new Vector3(pts.Max(p => p.x), pts.Max(p => p.y));
            return new Bounds((min + max) / 2, max - min);
        }
    }
    /// <summary>
    /// Handled as a box of the given size, not by its points as in Unity.
    /// </summary>
    public class PolygonCollider2D : BoxCollider2D { }
    public class BoxCollider : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Bounds(transform.TransformPoint(offset), new Vector3(2 * r, 2 * r));
        }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
    }

    /// <summary>The four side planes of an orthographic camera's view, facing in.</summary>
    public static class GeometryUtility
    {
        /// <summary>
        /// Unity returns six planes, adding near and far, and TestPlanesAABB below ignores z as
        /// well.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera c)
        {
            Vector3 min = c.ScreenToWorldPoint(Vector3.zero), max = c.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
            return new[] { new Plane(Vector3.right, min), new Plane(Vector3.left, max), new Plane(Vector3.up, min), new Plane(Vector3.down, max) };
        }
        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var p in planes)
            {
                Vector3 far = b.center + new Vector3(p.normal.x >= 0 ? b.extents.x : -b.extents.x, p.normal.y >= 0 ? b.extents.y : -b.extents.y, 0);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() => completed?.Invoke(this);
    }
}
