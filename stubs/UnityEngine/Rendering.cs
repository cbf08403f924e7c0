// Stand-in for Unity's renderers, materials, textures, sprites and lights: plain data, nothing is drawn.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }

    public enum ReflectionProbeUsage
    {
        Off,
        BlendProbes,
        BlendProbesAndSkybox,
        Simple
    }
}

namespace UnityEngine
{
    /// <summary>An image; only its name and size are kept.</summary>
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int _width, int _height)
        {
            width = _width;
            height = _height;
        }
    }

    /// <summary>A 2D image for UI; only its name is kept.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A shader, known by name only.</summary>
    public class Shader : Object
    {
        /// <summary>A shader named _name (every name exists in the stand-in).</summary>
        public static Shader Find(string _name)
        {
            return new Shader { name = _name };
        }
    }

    /// <summary>Colour and texture placement per texture property; "_MainTex" is mainTexture's.</summary>
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Shader _shader)
        {
            shader = _shader;
        }

        /// <summary>A copy of _source (colour, texture, offsets and scales).</summary>
        public Material(Material _source)
        {
            name = _source.name;
            shader = _source.shader;
            color = _source.color;
            mainTexture = _source.mainTexture;
            offsets = new Dictionary<string, Vector2>(_source.offsets);
            scales = new Dictionary<string, Vector2>(_source.scales);
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public Vector2 GetTextureOffset(string _name)
        {
            return offsets.TryGetValue(_name, out Vector2 v) ? v : Vector2.zero;
        }

        public Vector2 GetTextureScale(string _name)
        {
            return scales.TryGetValue(_name, out Vector2 v) ? v : Vector2.one;
        }

        public void SetTextureOffset(string _name, Vector2 _value) { offsets[_name] = _value; }
        public void SetTextureScale(string _name, Vector2 _value) { scales[_name] = _value; }
    }

    /// <summary>
    /// Draws nothing. As in Unity, reading material gives this renderer its own copy of the shared
    /// material the first time (assigning material makes that one its own).
    /// </summary>
    public class Renderer : Component
    {
        static readonly ConditionalWeakTable<Renderer, Material> owned = new ConditionalWeakTable<Renderer, Material>();

        public bool enabled = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;

        public Material material
        {
            get
            {
                if (!owned.TryGetValue(this, out Material m) || !ReferenceEquals(m, sharedMaterial))
                {
                    m = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    sharedMaterial = m;
                    owned.AddOrUpdate(this, m);
                }
                return m;
            }
            set
            {
                sharedMaterial = value;
                owned.AddOrUpdate(this, value);
            }
        }

        public Material[] materials
        {
            get { return sharedMaterials != null ? sharedMaterials : new[] { material }; }
            set
            {
                sharedMaterials = value;
                material = value.Length > 0 ? value[0] : null;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>A polyline through positionCount points.</summary>
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }

        /// <summary>Unity's older name of positionCount.</summary>
        public int numPositions
        {
            get { return positionCount; }
            set { positionCount = value; }
        }

        public void SetPosition(int _index, Vector3 _pos) { points[_index] = _pos; }
        public Vector3 GetPosition(int _index) { return points[_index]; }

        /// <summary>Copies up to positionCount points, as Unity does.</summary>
        public void SetPositions(Vector3[] _positions)
        {
            System.Array.Copy(_positions, points, Mathf.Min(_positions.Length, points.Length));
        }
    }

    /// <summary>A trail left behind a moving object; draws nothing.</summary>
    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public bool emitting = true;

        public void Clear() { }
    }

    /// <summary>A light; only its settings are kept.</summary>
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
