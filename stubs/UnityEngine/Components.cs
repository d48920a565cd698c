// Stand-in for UnityEngine (engine runtime): built-in components that only keep the state the code sets
// (no rendering, no particles, no physics simulation): Renderer, SpriteRenderer, Material, Camera,
// Collider2D, BoxCollider2D, ParticleSystem, and the IMGUI Event type named in a signature.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material() { m_name = "Material"; }

        public Material(Material source)
        {
            m_name = source.m_name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        Material m_material;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material (created on first use; a clone gets a copy).</summary>
        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }

        public string sortingLayerName { get; set; } = "Default";

        internal override void AfterClone(Component source)
        {
            Material m = ((Renderer)source).m_material;
            m_material = m == null ? null : new Material(m);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main { get { return Engine.MainCamera(); } }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 HalfSize() { return new Vector2(0f, 0f); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 HalfSize() { return new Vector2(size.x * 0.5f, size.y * 0.5f); }
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
    }

    /// <summary>IMGUI event; only named in a method signature.</summary>
    public sealed class Event { }
}
