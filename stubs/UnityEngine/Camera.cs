// Plain stand-in for the Unity engine, written for this project's callers:
// Camera, a perspective (or orthographic) projection looking along its transform's +z over the whole screen.
using System;

namespace UnityEngine
{
    /// <summary>Perspective camera unless set orthographic; fieldOfView is vertical, aspect follows the screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        /// <summary>Set by the scene: an orthographic camera sees orthographicSize above and below its centre at any distance.</summary>
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>First enabled camera tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.tag == "MainCamera")
                    {
                        return c;
                    }
                    first = first ?? c;
                }
                return first;
            }
        }

        public static Camera mainCamera { get { return main; } }

        #region Projection

        /// <summary>Half width and half height of the view at a distance in front of the camera.</summary>
        private Vector2 HalfExtents(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * distance;
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        /// <summary>Viewport (0..1) x/y and distance z in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(local.z);
            return new Vector3(0.5f + local.x / (2 * half.x), 0.5f + local.y / (2 * half.y), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            var local = new Vector3((position.x - 0.5f) * 2 * half.x, (position.y - 0.5f) * 2 * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>Screen pixels x/y (origin bottom-left) and distance z in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        /// <summary>Ray from the near plane through the screen point (along the view when orthographic).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.rotation * new Vector3(0, 0, 1) : origin - transform.position);
        }

        #endregion
    }
}
