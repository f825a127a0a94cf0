// Stand-in for Unity's built-in components and assets: renderer, light, camera, the legacy GUI
// (GUITexture, GUIText), audio, legacy animation, particles, colliders with a character controller,
// physics ray casts, and the TextAsset, Texture and AudioClip assets that Resources.Load gives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float intensity = 1;
        public float range = 10;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor = Color.black;

        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    Camera c = o.camera;
                    if (o.tag == "MainCamera" && c != null && c.enabled && o.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float x = (position.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * t;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class GUIElement : Behaviour
    {
        // The element's anchor on screen: its transform position in viewport units times the screen size.
        protected Vector3 Anchor()
        {
            return new Vector3(transform.position.x * Screen.width, transform.position.y * Screen.height, 0);
        }
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;

        // The rectangle it covers: the anchor, less half the scaled screen, plus the pixel inset.
        public Rect GetScreenRect()
        {
            Vector3 a = Anchor(), s = transform.localScale;
            return new Rect(a.x - s.x * Screen.width / 2 + pixelInset.x, a.y - s.y * Screen.height / 2 + pixelInset.y,
                s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Vector2 pixelOffset;
        public int fontSize = 16;

        // The text's box, anchored at its upper left: a line of fontSize per text line, and half a
        // fontSize for each narrow character (a whole one for a wide one).
        public Rect GetScreenRect()
        {
            string[] lines = text.Split('\n');
            float width = 0;
            foreach (string line in lines)
            {
                float w = 0;
                foreach (char ch in line) w += ch < 0x2000 ? fontSize / 2f : fontSize;
                width = Math.Max(width, w);
            }
            Vector3 a = Anchor();
            float height = lines.Length * fontSize;
            return new Rect(a.x + pixelOffset.x, a.y + pixelOffset.y - height, width, height);
        }

        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float playVolume = 1;
        int startFrame = -1;
        public AudioClip clip;
        public bool loop;

        public float volume { get { return playVolume; } set { playVolume = Math.Clamp(value, 0, 1); } }

        public bool isPlaying
        {
            get { return startFrame >= 0 && clip != null && (loop || (Engine.frame - startFrame) * Time.deltaTime < clip.length); }
        }

        public void Play()
        {
            // Each call starts the clip again from its beginning, even while it plays.
            if (clip != null) Engine.Report("sound: " + gameObject.name + " plays " + clip.name + (loop ? " (loop)" : ""));
            startFrame = Engine.frame;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Engine.Report("sound: " + gameObject.name + " plays " + clip.name + " once");
        }

        public void Stop() { startFrame = -1; }
    }

    public class AnimationState
    {
        internal float length;
        internal bool playing;
        public float time;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // The clips this object has, with their lengths in seconds. Each plays once: at its end it
        // stops and rewinds, and the next Play starts it again.
        public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }

        public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (var other in states.Values)
            {
                if (other != s && other.playing) { other.playing = false; other.time = 0; }
            }
            if (!s.playing) { s.playing = true; s.time = 0; }
            return true;
        }

        internal void Advance()
        {
            foreach (var s in states.Values)
            {
                if (!s.playing) continue;
                s.time += Time.deltaTime * s.speed;
                if (s.time >= s.length) { s.playing = false; s.time = 0; }
            }
        }
    }

    public class ParticleEmitter : Component
    {
        public float maxEnergy = 1;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        // Nothing draws particles here, so starting and stopping them has nothing to change.
        public void Play() { }
        public void Stop() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Axis-aligned box in world space, sized by the transform's scale.
        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.localScale, h = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
            min = transform.position - h;
            max = transform.position + h;
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.3f;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 r = new Vector3(radius, radius, radius);
            min = transform.position - r;
            max = transform.position + r;
        }

        // There is no level geometry: the floor is where the controller stands, so a move goes
        // all the way sideways and upwards, and downward motion stops at once.
        public void Move(Vector3 motion)
        {
            transform.position += new Vector3(motion.x, Math.Max(0, motion.y), motion.z);
        }
    }

    public static class Physics
    {
        // The nearest collider on the ray, triggers included; character controllers and colliders that
        // the ray starts inside are not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject o in Engine.objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.components)
                {
                    var col = c as Collider;
                    if (col == null || !col.enabled || col is CharacterController) continue;
                    float d;
                    if (Slab(ray, col, out d) && d < best) { best = d; hitInfo.collider = col; hitInfo.distance = d; }
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(Ray ray, Collider col, out float distance)
        {
            Vector3 min, max;
            col.Bounds(out min, out max);
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return near > 0;
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }
    }
}
