// Stand-in for Unity's UnityEngine.Camera: a perspective camera placed by its transform, with a fixed
// screen of 1920 x 1080 pixels for the screen-to-world conversions. Nothing is rendered.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const float screenWidth = 1920f;
        private const float screenHeight = 1080f;

        /// <summary>
        /// fieldOfView and nearClipPlane are fixed private fields here, while Unity exposes both as
        /// settable properties.
        /// </summary>
        private float fieldOfView = 60f;
        private float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                foreach (Camera c in cameras)
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                // With no camera tagged MainCamera this stub falls back to the first camera found,
                // while Unity returns null.
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 local = ViewDirection(pos);
            Vector3 origin = transform.position + transform.rotation * (local * nearClipPlane);
            return new Ray(origin, transform.rotation * local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (ViewDirection(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Math.Abs(local.z) < 1E-06f)
            {
                return new Vector3(screenWidth * 0.5f, screenHeight * 0.5f, local.z);
            }
            float x = local.x / (local.z * tanHalf * screenWidth / screenHeight);
            float y = local.y / (local.z * tanHalf);
            return new Vector3((x + 1f) * 0.5f * screenWidth, (y + 1f) * 0.5f * screenHeight, local.z);
        }

        // Camera-space direction through a screen pixel, scaled so that its z is 1.
        private Vector3 ViewDirection(Vector3 pos)
        {
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (pos.x / screenWidth * 2f - 1f) * tanHalf * screenWidth / screenHeight;
            float y = (pos.y / screenHeight * 2f - 1f) * tanHalf;
            return new Vector3(x, y, 1f);
        }
    }
}
