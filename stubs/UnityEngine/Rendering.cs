// Stand-in for Unity's rendering side (Renderer, MeshRenderer, SpriteRenderer, MeshFilter, Camera, Screen, Material, Mesh, Sprite, Texture2D): nothing is drawn; cameras project points and renderers learn when they come into or leave the main camera's view.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public static class Screen
    {
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }

    /// <summary>
    /// Its bounds are a unit cube scaled and placed by its transform. When the bounds centre enters or
    /// leaves the main camera's view, its object's behaviours get OnBecameVisible / OnBecameInvisible.
    /// </summary>
    public class Renderer : Component
    {
        internal static readonly List<Renderer> all = new List<Renderer>();
        private bool visible;
        public bool enabled = true;
        public Material sharedMaterial;

        public Renderer()
        {
            all.Add(this);
        }

        public Material material
        {
            set { sharedMaterial = value; }
        }

        public Bounds bounds
        {
            get { return transform.WorldBox(Vector3.zero, Vector3.one); }
        }

        internal static void VisibilityPass()
        {
            all.RemoveAll(r => r.destroyed);
            Camera cam = Camera.main;
            foreach (Renderer r in all.ToArray())
            {
                bool active = r.gameObject.activeInHierarchy;
                bool now = false;
                if (active && r.enabled && cam != null)
                {
                    Vector3 v = cam.WorldToViewportPoint(r.bounds.center);
                    now = v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
                }
                if (now == r.visible)
                {
                    continue;
                }
                r.visible = now;
                if (!active)
                {
                    continue;
                }
                foreach (Component c in r.gameObject.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Engine.Send(b, now ? "OnBecameVisible" : "OnBecameInvisible");
                    }
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    /// <summary>
    /// A pinhole camera looking along its +z, with a vertical fieldOfView in degrees over the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        public float fieldOfView = 60f;

        public Camera()
        {
            all.Add(this);
        }

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c.destroyed);
                return all.Find(c => c.isOn && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>
        /// x and y run 0..1 across the view; z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight * c.z;
            return new Vector3(0.5f + c.x / (2f * h * Aspect), 0.5f + c.y / (2f * h), c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        private float HalfHeight
        {
            get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        private static float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }
    }
}
