// Stand-in for Unity's built-in components, assets and attributes that the game touches: textures,
// sprites, materials, renderers, cameras, canvases, animators, particle systems, the cursor, key codes
// and the serialization attributes. They keep their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    /// <summary>A blank placeholder image of the given size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;

        public Material material
        {
            get => m_Material;
            set => m_Material = value;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of the active objects.</summary>
        public static Camera main
        {
            get
            {
                // No tag is checked, so the first enabled camera on an active object counts,
                // whereas Unity's Camera.main needs the MainCamera tag.
                foreach (var go in Engine.objects)
                {
                    var cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>A pinhole projection onto a 1920x1080 screen from the camera's position, looking
        /// down +z with a 60 degree vertical field of view.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            // With a null camera, Unity returns the point's x and y unchanged. Here a point with
            // positive z is still projected, as if seen from the origin.
            var p = cam == null ? worldPoint : worldPoint - cam.transform.position;
            if (p.z <= 0)
            {
                return new Vector2(p.x, p.y);
            }
            const float focal = 540 / 0.57735f;
            return new Vector2(960 + focal * p.x / p.z, 540 + focal * p.y / p.z);
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }
    }

    public class Animator : Behaviour
    {
    }

    /// <summary>Plays for one second after it is enabled.</summary>
    public class ParticleSystem : Component
    {
        const double Duration = 1;
        double startedAt;

        void OnEnable() => startedAt = Engine.now;

        /// <summary>
        /// withChildren is ignored and no particles are simulated.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => Engine.now < startedAt + Duration;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public enum Space
    {
        World,
        Self,
    }

    /// <summary>
    /// Values here run from 0 to 8, unlike Unity's KeyCode numbers.
    /// </summary>
    public enum KeyCode
    {
        None,
        Return,
        Escape,
        A,
        D,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InspectorNameAttribute : Attribute
    {
        public InspectorNameAttribute(string displayName) => this.displayName = displayName;

        public string displayName { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

        public Type m_Type0;
    }
}
