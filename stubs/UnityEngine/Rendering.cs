// Stand-in for Unity's renderers, materials, shaders, sprites and lights: plain data, nothing is drawn.
using System.Runtime.CompilerServices;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }

    public enum ReflectionProbeUsage
    {
        Off,
        BlendProbes
    }
}

namespace UnityEngine
{
    /// <summary>A 2D image for UI; only its name is kept.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>The main texture's placement.</summary>
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);

        public Material()
        {
        }

        /// <summary>A copy of _source (name and texture placement).</summary>
        public Material(Material _source)
        {
            name = _source.name;
            mainTextureOffset = _source.mainTextureOffset;
            mainTextureScale = _source.mainTextureScale;
        }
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
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>A polyline; draws nothing, so its points are not kept.</summary>
    public class LineRenderer : Renderer
    {
        /// <summary>Unity's older name of positionCount.</summary>
        public int numPositions;

        public void SetPositions(Vector3[] _positions) { }
    }

    /// <summary>A trail left behind a moving object; draws nothing.</summary>
    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    /// <summary>A light; only its settings are kept.</summary>
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
