// Stand-in for the Unity engine's built-in components and assets the game scripts touch (renderers,
// materials, shaders, textures, meshes, lights, cameras, audio, particle systems, colliders, the
// character controller, the nav-mesh agent, text meshes, render settings, a few physics calls); own
// code, written from the game scripts' calls. Nothing is drawn, heard or simulated, but values
// behave: setters store, getters return, and clamps, copies and timers work as the scripts expect.
// The host-side controls (ground height, a log of what played, particle collision events) are in
// UnityStandIn.ComponentHost at the end of this file.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    // ---------------------------------------------------------------- assets

    /// <summary>A shader, known by name. A few built-in names carry their properties and defaults,
    /// so Material.HasProperty can answer for them; any other name declares whatever the material
    /// holds.</summary>
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();
        internal Dictionary<string, object> defaults;   // null: an unknown shader
        internal int queue = 2000;

        Shader() { }

        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!byName.TryGetValue(name, out s))
            {
                s = new Shader { name = name };
                s.defaults = BuiltIn(name, out s.queue);
                byName[name] = s;
            }
            return s;
        }

        static Dictionary<string, object> BuiltIn(string name, out int queue)
        {
            queue = 2000;
            switch (name)
            {
                case "Standard":
                    return new Dictionary<string, object>
                    {
                        { "_Color", Color.white }, { "_MainTex", null }, { "_Cutoff", 0.5f }, { "_Glossiness", 0.5f },
                        { "_Metallic", 0f }, { "_BumpMap", null }, { "_EmissionColor", Color.black }, { "_EmissionMap", null },
                        { "_Mode", 0f }, { "_SrcBlend", 1f }, { "_DstBlend", 0f }, { "_ZWrite", 1f },
                    };
                case "Skybox/Procedural":
                    queue = 1000;
                    return new Dictionary<string, object>
                    {
                        { "_SunSize", 0.04f }, { "_AtmosphereThickness", 1f }, { "_SkyTint", new Color(0.5f, 0.5f, 0.5f, 1f) },
                        { "_GroundColor", new Color(0.369f, 0.349f, 0.341f, 1f) }, { "_Exposure", 1.3f },
                    };
                case "Skybox/6 Sided":
                case "Skybox/Cubemap":
                    queue = 1000;
                    return new Dictionary<string, object>
                    {
                        { "_Tint", new Color(0.5f, 0.5f, 0.5f, 0.5f) }, { "_Exposure", 1f }, { "_Rotation", 0f },
                    };
                case "Particles/Additive":
                    queue = 3000;
                    return new Dictionary<string, object>
                    {
                        { "_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f) }, { "_MainTex", null },
                    };
            }
            return null;
        }
    }

    /// <summary>A material: a shader plus values kept per property name (floats, colours and textures
    /// apart, as in Unity). The tables are replaced, never changed in place, so a copy made by
    /// Instantiate or new Material(m) never shares later changes.</summary>
    public class Material : Object
    {
        Shader sh;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        int queue = -1;
        // The renderer whose own instance this is (Renderer.material); `self` tells a memberwise copy
        // (Instantiate) from the original, so the copy belongs to nobody.
        internal Renderer owner;
        readonly Material self;

        // For Resources.Load: a blank material on the Standard shader.
        Material() : this(Shader.Find("Standard")) { }

        public Material(Shader shader)
        {
            if (shader == null) throw new ArgumentNullException("shader");
            self = this;
            name = "";
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) throw new ArgumentNullException("source");
            self = this;
            name = source.name;
            sh = source.sh;
            floats = source.floats; colors = source.colors; textures = source.textures;
            queue = source.queue;
        }

        internal bool IsInstanceOf(Renderer r) { return ReferenceEquals(owner, r) && ReferenceEquals(self, this); }

        public Shader shader
        {
            get { return sh; }
            set
            {
                sh = value;
                if (value == null || value.defaults == null) return;
                // The material keeps what it holds and takes the new shader's defaults for the rest.
                foreach (var d in value.defaults)
                {
                    if (d.Value is float && !floats.ContainsKey(d.Key)) floats = With(floats, d.Key, (float)d.Value);
                    else if (d.Value is Color && !colors.ContainsKey(d.Key)) colors = With(colors, d.Key, (Color)d.Value);
                    else if (d.Value == null && !textures.ContainsKey(d.Key)) textures = With(textures, d.Key, null);
                }
            }
        }

        static Dictionary<string, T> With<T>(Dictionary<string, T> table, string key, T value)
        {
            var copy = new Dictionary<string, T>(table);
            copy[key] = value;
            return copy;
        }

        public bool HasProperty(string propertyName)
        {
            if (propertyName == null) return false;
            if (sh != null && sh.defaults != null) return sh.defaults.ContainsKey(propertyName);
            return floats.ContainsKey(propertyName) || colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string propertyName, float value) { floats = With(floats, propertyName, value); }
        public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public void SetColor(string propertyName, Color value) { colors = With(colors, propertyName, value); }
        public Color GetColor(string propertyName) { Color v; return colors.TryGetValue(propertyName, out v) ? v : new Color(0f, 0f, 0f, 0f); }
        public void SetTexture(string propertyName, Texture value) { textures = With(textures, propertyName, value); }
        public Texture GetTexture(string propertyName) { Texture v; return textures.TryGetValue(propertyName, out v) ? v : null; }

        /// <summary>Shader keywords only select shader variants, which nothing renders here.</summary>
        public void DisableKeyword(string keyword) { }

        /// <summary>-1 (the default) means the shader's own queue.</summary>
        public int renderQueue
        {
            get { return queue >= 0 ? queue : (sh != null ? sh.queue : 2000); }
            set { queue = value < -1 ? -1 : value; }
        }
    }

    public class Texture : Object
    {
        protected Texture() { }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { }
    }

    public sealed class Sprite : Object
    {
        Texture2D tex;
        Sprite() { }

        /// <summary>A sprite always has a texture; one loaded blank from Resources gets a texture of its name.</summary>
        public Texture2D texture
        {
            get
            {
                if (ReferenceEquals(tex, null)) tex = new Texture2D(0, 0) { name = name };
                return tex;
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            return new Sprite { tex = texture, name = texture.name };
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        internal MeshFilter owner;
        readonly Mesh self;

        public Mesh() { self = this; name = ""; }
        internal bool IsInstanceOf(MeshFilter f) { return ReferenceEquals(owner, f) && ReferenceEquals(self, this); }

        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
        public int vertexCount { get { return verts.Length; } }
    }

    public sealed class Font : Object
    {
        public Font() { name = ""; }
    }

    /// <summary>An audio clip: a name and a length in seconds (clips loaded blank from Resources are 0 s long).</summary>
    public sealed class AudioClip : Object
    {
        float len;
        AudioClip() { }
        public float length { get { return len; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (frequency <= 0) throw new ArgumentException("AudioClip.Create: frequency must be positive");
            return new AudioClip { name = name ?? "", len = lengthSamples / (float)frequency };
        }
    }

    // ---------------------------------------------------------------- renderers

    /// <summary>Renderer: `material`/`materials` give the renderer its own copies of the shared
    /// materials on first access (named "… (Instance)"); `sharedMaterial(s)` never copy.</summary>
    public class Renderer : Component
    {
        bool on = true;
        Material[] mats = new Material[0];
        bool shadows = true, receive = true;
        int layerId;
        string layerName = "Default";

        public bool enabled { get { return on; } set { on = value; } }

        Material Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.IsInstanceOf(this)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            copy.owner = this;
            mats = (Material[])mats.Clone();
            mats[i] = copy;
            return copy;
        }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                var copy = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1];
                copy[0] = value;
                mats = copy;
            }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++) Own(i);
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; }
        }

        public bool castShadows { get { return shadows; } set { shadows = value; } }
        public bool receiveShadows { get { return receive; } set { receive = value; } }
        public int sortingLayerID { get { return layerId; } set { layerId = value; } }
        public string sortingLayerName { get { return layerName; } set { layerName = value ?? ""; } }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        Mesh skinMesh;
        public Mesh sharedMesh { get { return skinMesh; } set { skinMesh = value; } }

        /// <summary>Copies the skinned mesh into <paramref name="mesh"/>; with no skinning the current
        /// pose is the mesh as assigned.</summary>
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null) throw new ArgumentNullException("mesh");
            mesh.vertices = skinMesh != null ? skinMesh.vertices : new Vector3[0];
        }
    }

    /// <summary>`mesh` gives the filter its own copy of the shared mesh on first access (a new empty
    /// mesh when none is assigned); `sharedMesh` never copies.</summary>
    public sealed class MeshFilter : Component
    {
        Mesh shared;
        public Mesh sharedMesh { get { return shared; } set { shared = value; } }
        public Mesh mesh
        {
            get
            {
                if (shared != null && shared.IsInstanceOf(this)) return shared;
                var m = new Mesh();
                if (shared != null) { m.name = shared.name + " Instance"; m.vertices = shared.vertices; }
                m.owner = this;
                shared = m;
                return m;
            }
            set { shared = value; }
        }
    }

    public enum TextAlignment { Left, Center, Right }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>3-D text; adding one adds its MeshRenderer, as in Unity.</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        string txt = "";
        public string text { get { return txt; } set { txt = value ?? ""; } }
        public Color color { get; set; } = Color.white;
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool richText { get; set; } = true;
        public int tabSize { get; set; } = 4;
        public float lineSpacing { get; set; } = 1f;
        public float offsetZ { get; set; }
    }

    public class GUIElement : Behaviour { }

    public sealed class GUIText : GUIElement
    {
        public float lineSpacing { get; set; } = 1f;
    }

    public static class RenderSettings
    {
        static Material sky;

        static RenderSettings()
        {
            sky = DefaultSkybox();
            EngineHost.ResetHooks += () => sky = DefaultSkybox();
        }

        // A new scene's skybox: the procedural sky, which has _Exposure but no _Rotation.
        static Material DefaultSkybox() { return new Material(Shader.Find("Skybox/Procedural")) { name = "Default-Skybox" }; }

        public static Material skybox { get { return sky; } set { sky = value; } }
    }

    // ---------------------------------------------------------------- lights and cameras

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public sealed class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }

    public sealed class Camera : Behaviour
    {
        float fov = 60f;
        Rect viewport = new Rect(0f, 0f, 1f, 1f);

        /// <summary>Vertical field of view in degrees, kept inside (0, 179] as Unity keeps it.</summary>
        public float fieldOfView { get { return fov; } set { fov = Mathf.Clamp(value, 1e-5f, 179f); } }

        /// <summary>The viewport on the screen, in 0..1 screen units.</summary>
        public Rect rect { get { return viewport; } set { viewport = value; } }

        /// <summary>Perspective projection of a world point onto the screen: x, y in pixels of
        /// Screen.width × Screen.height (through this camera's viewport rect), z the distance in front
        /// of the camera along its forward axis (negative behind it).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float pixelX = viewport.x * Screen.width, pixelY = viewport.y * Screen.height;
            float pixelW = viewport.width * Screen.width, pixelH = viewport.height * Screen.height;
            float aspect = pixelH != 0f ? pixelW / pixelH : 1f;
            float tanHalf = (float)Math.Tan(fov * 0.5 * Math.PI / 180.0);
            float z = local.z;
            float depth = Mathf.Abs(z) < 1e-6f ? (z < 0f ? -1e-6f : 1e-6f) : z;
            float ndcX = local.x / (depth * tanHalf * aspect);
            float ndcY = local.y / (depth * tanHalf);
            return new Vector3(pixelX + (ndcX + 1f) * 0.5f * pixelW, pixelY + (ndcY + 1f) * 0.5f * pixelH, z);
        }
    }

    // ---------------------------------------------------------------- audio

    /// <summary>An audio source. Play makes isPlaying true until the clip's length has gone by
    /// (real time, scaled by |pitch|), or for ever while looping or when the clip is 0 s long.
    /// Disabling the source or its object stops it; becoming active with playOnAwake set and a
    /// clip plays it (checked at the end of each frame and whenever the source is used). One-shots
    /// do not change isPlaying; every start is written to UnityStandIn.ComponentHost.Sounds.</summary>
    public sealed class AudioSource : Behaviour
    {
        AudioClip clipRef;
        float vol = 1f, pit = 1f;
        bool looping, onAwake = true;
        // Play state, kept for the instance that set it (an Instantiate copy starts silent).
        int stateOf;
        bool playing, seenActive;
        double startedAt;

        public AudioSource() { ComponentClock.Track(this); }

        public AudioClip clip
        {
            get { return clipRef; }
            set
            {
                // A new clip stops what was playing (no activation check here, so a host may set the
                // clip and playOnAwake in any order before the source is first seen active).
                if (!ReferenceEquals(value, clipRef)) playing = false;
                clipRef = value;
            }
        }
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public float pitch { get { return pit; } set { pit = value; } }
        public bool loop { get { return looping; } set { looping = value; } }
        public bool playOnAwake { get { return onAwake; } set { onAwake = value; } }

        public bool isPlaying { get { Sync(); return Running(); } }

        public void Play()
        {
            Sync();
            if (!Active()) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (clipRef == null) return;
            Begin();
        }

        public void PlayOneShot(AudioClip clip)
        {
            Sync();
            if (!Active()) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            ComponentHost.Record(this, clip, true);
        }

        void Begin()
        {
            playing = true;
            startedAt = Time.realtimeD;
            ComponentHost.Record(this, clipRef, false);
        }

        bool Active() { return go != null && !destroyed && !go.IsAsset && isActiveAndEnabled; }
        double Elapsed() { return (Time.realtimeD - startedAt) * Math.Abs(pit); }

        bool Running()
        {
            if (!playing || clipRef == null) return false;
            double len = clipRef.length;
            return looping || len <= 0 || Elapsed() < len;
        }

        internal void Sync()
        {
            if (stateOf != GetInstanceID()) { stateOf = GetInstanceID(); playing = false; seenActive = false; }
            if (!Active()) { playing = false; seenActive = false; return; }
            if (seenActive) return;
            seenActive = true;
            if (onAwake && clipRef != null) Begin();
        }
    }

    public sealed class AudioListener : Behaviour { }

    // ---------------------------------------------------------------- particles

    public struct ParticleCollisionEvent
    {
        Vector3 m_Intersection;
        internal ParticleCollisionEvent(Vector3 intersection) { m_Intersection = intersection; }
        public Vector3 intersection { get { return m_Intersection; } }
    }

    /// <summary>A particle system: Play/Stop (with the child systems, as Unity's defaults do) and
    /// isPlaying (false while its object is inactive; deactivating stops it); the emission module is
    /// a handle that reads and writes the system. Collision events are the ones the host gave with
    /// ComponentHost.SetCollisionEvents.</summary>
    public sealed class ParticleSystem : Component
    {
        bool emissionOn = true;
        float rate = 10f;
        int stateOf;
        bool playing;
        Dictionary<GameObject, Vector3[]> collisions = new Dictionary<GameObject, Vector3[]>();

        public ParticleSystem() { ComponentClock.Track(this); }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled
            {
                get { return system.emissionOn; }
                set { system.emissionOn = value; }
            }
        }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        /// <summary>Particles per second (the emission module's constant rate).</summary>
        public float emissionRate { get { return rate; } set { rate = value; } }

        public bool isPlaying { get { Sync(); return playing; } }

        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.Sync();
                if (ps.go.activeInHierarchy && !ps.go.IsAsset) ps.playing = true;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) { ps.Sync(); ps.playing = false; }
        }

        internal void Sync()
        {
            if (stateOf != GetInstanceID()) { stateOf = GetInstanceID(); playing = false; }
            if (go == null || destroyed || !go.activeInHierarchy) playing = false;
        }

        internal void SetCollisions(GameObject other, Vector3[] points)
        {
            var copy = new Dictionary<GameObject, Vector3[]>(collisions);
            copy[other] = (Vector3[])points.Clone();
            collisions = copy;
        }

        public int GetSafeCollisionEventSize() { return collisions.Values.Sum(p => p.Length); }

        public int GetCollisionEvents(GameObject go, ParticleCollisionEvent[] collisionEvents)
        {
            if (collisionEvents == null) throw new ArgumentNullException("collisionEvents");
            Vector3[] points;
            if (go == null || !collisions.TryGetValue(go, out points)) return 0;
            int n = Math.Min(points.Length, collisionEvents.Length);
            for (int i = 0; i < n; i++) collisionEvents[i] = new ParticleCollisionEvent(points[i]);
            return n;
        }
    }

    /// <summary>The end-of-frame check for audio sources and particle systems (activation and
    /// deactivation between frames). Runs from the engine's after-frame list.</summary>
    internal static class ComponentClock
    {
        static readonly List<AudioSource> sources = new List<AudioSource>();
        static readonly List<ParticleSystem> systems = new List<ParticleSystem>();
        static bool queued;

        static ComponentClock()
        {
            EngineHost.ResetHooks += () => { sources.Clear(); systems.Clear(); queued = false; };
        }

        internal static void Track(AudioSource s) { sources.Add(s); Queue(); }
        internal static void Track(ParticleSystem p) { systems.Add(p); Queue(); }

        static void Queue()
        {
            if (queued) return;
            queued = true;
            Input.afterFrame.Add(Tick);
        }

        static void Tick()
        {
            queued = false;
            sources.RemoveAll(s => s.destroyed);
            systems.RemoveAll(p => p.destroyed);
            foreach (AudioSource s in sources.ToArray()) if (s.gameObject != null) s.Sync();
            foreach (ParticleSystem p in systems.ToArray()) if (p.gameObject != null) p.Sync();
            if (sources.Count > 0 || systems.Count > 0) Queue();
        }
    }

    // ---------------------------------------------------------------- physics

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        bool on = true, trigger;
        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger { get { return trigger; } set { trigger = value; } }
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    /// <summary>A character controller over a flat ground: the host sets its height
    /// (UnityStandIn.ComponentHost.GroundHeight, default 0). For simplicity the controller's bottom is
    /// its transform's position.y (not position + center - height/2): Move never takes it below the
    /// ground, and isGrounded is true when the last Move left it on the ground. No other obstacles.</summary>
    public class CharacterController : Collider
    {
        bool grounded;

        public bool isGrounded { get { return grounded; } }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Vector3 after = transform.position + motion;
            CollisionFlags flags = CollisionFlags.None;
            float ground = ComponentHost.GroundHeight;
            if (after.y <= ground) { after.y = ground; flags |= CollisionFlags.Below; }
            grounded = (flags & CollisionFlags.Below) != 0;
            transform.position = after;
            return flags;
        }
    }

    public sealed class Cloth : Component
    {
        CapsuleCollider[] capsules = new CapsuleCollider[0];
        /// <summary>Stored as a copy, as Unity does: later changes to the array given are not seen.</summary>
        public CapsuleCollider[] capsuleColliders
        {
            get { return (CapsuleCollider[])capsules.Clone(); }
            set { capsules = value == null ? new CapsuleCollider[0] : (CapsuleCollider[])value.Clone(); }
        }
    }

    public sealed class Terrain : Behaviour { }

    public struct RaycastHit
    {
        Collider m_Collider;
        Vector3 m_Point;
        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get { return m_Point; } }
    }

    /// <summary>There is no physics world: casts hit nothing.</summary>
    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public struct LayerMask
    {
        // The built-in layers and the project's user layer 場景 (taken as layer 8, the first user layer).
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "場景", 8 },
        };

        public static int NameToLayer(string layerName)
        {
            int l;
            return layerName != null && layers.TryGetValue(layerName, out l) ? l : -1;
        }
    }

    // ---------------------------------------------------------------- navigation

    /// <summary>A nav-mesh agent over an open world: Move shifts the transform while the agent is
    /// active and enabled.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        public void Move(Vector3 offset)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"Move\" can only be called on an active agent that has been placed on a NavMesh.");
                return;
            }
            transform.position += offset;
        }
    }
}

namespace UnityStandIn
{
    using UnityEngine;

    /// <summary>One start of a sound: Play (or play-on-awake) or PlayOneShot.</summary>
    public sealed class PlayedSound
    {
        public AudioSource Source { get; internal set; }
        public AudioClip Clip { get; internal set; }
        public bool OneShot { get; internal set; }
        /// <summary>Time.time when it started.</summary>
        public float Time { get; internal set; }
        public override string ToString() { return (Clip != null ? Clip.name : "null") + (OneShot ? " (one shot)" : "") + " @" + Time; }
    }

    /// <summary>Host side of the component stand-ins: the ground the character controllers stand on,
    /// the sounds that were started, and particle collision events. EngineHost.Reset clears it.</summary>
    public static class ComponentHost
    {
        static readonly List<PlayedSound> sounds = new List<PlayedSound>();

        static ComponentHost()
        {
            EngineHost.ResetHooks += () => { GroundHeight = 0f; sounds.Clear(); };
        }

        /// <summary>Height of the flat ground under every CharacterController (default 0).</summary>
        public static float GroundHeight { get; set; }

        /// <summary>Every sound started since the last reset, in order.</summary>
        public static IList<PlayedSound> Sounds { get { return sounds.AsReadOnly(); } }
        public static void ClearSounds() { sounds.Clear(); }

        internal static void Record(AudioSource source, AudioClip clip, bool oneShot)
        {
            sounds.Add(new PlayedSound { Source = source, Clip = clip, OneShot = oneShot, Time = UnityEngine.Time.time });
        }

        /// <summary>The collision events the system reports for <paramref name="other"/> (one per
        /// intersection point) until set again; then send OnParticleCollision(other) with EngineHost.Send.</summary>
        public static void SetCollisionEvents(ParticleSystem system, GameObject other, params Vector3[] intersections)
        {
            system.SetCollisions(other, intersections ?? new Vector3[0]);
        }
    }
}
