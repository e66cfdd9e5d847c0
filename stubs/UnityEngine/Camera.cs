// Stand-in for the Unity engine: camera, screen, input, ray casts and gizmos. Nothing is drawn;
// the gizmos record what was asked of them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The first enabled camera, on an active object, tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in EngineHost.objects.ToArray())
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (camera != null && camera.enabled && obj.activeInHierarchy && obj.CompareTag("MainCamera"))
                        return camera;
                }
                return null;
            }
        }

        /// <summary>A perspective ray from the camera through a point of the screen, in pixels.</summary>
        public Ray ScreenPointToRay(Vector3 pPosition)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360f);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2 * pPosition.x / Screen.width - 1) * tan * aspect, (2 * pPosition.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;

        public static void SetResolution(int pWidth, int pHeight, bool pFullscreen)
        {
            width = pWidth;
            height = pHeight;
        }
    }

    /// <summary>The host sets the mouse for one frame (EngineHost.Click).</summary>
    public static class Input
    {
        internal static int pressedButton = -1;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int pButton) => pressedButton == pButton;

        internal static void EndFrame() => pressedButton = -1;
    }

    public static class Physics
    {
        /// <summary>The nearest hit on the triangles of the active mesh colliders.</summary>
        public static bool Raycast(Ray pRay, out RaycastHit pHit)
        {
            pHit = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject obj in EngineHost.objects.ToArray())
            {
                MeshCollider collider = obj.GetComponent<MeshCollider>();
                if (collider == null || collider.sharedMesh == null || !obj.activeInHierarchy)
                    continue;
                Transform trans = obj.transform;
                Vector3[] vertices = collider.sharedMesh.vertices;
                for (int i = 0; i < vertices.Length; i++)
                    vertices[i] = trans.position + trans.rotation * Vector3.Scale(trans.localScale, vertices[i]);
                for (int s = 0; s < collider.sharedMesh.subMeshCount; s++)
                {
                    int[] indices = collider.sharedMesh.GetIndices(s);
                    for (int i = 0; i + 2 < indices.Length; i += 3)
                    {
                        float distance = HitTriangle(pRay, vertices[indices[i]], vertices[indices[i + 1]], vertices[indices[i + 2]]);
                        if (distance >= 0 && distance < pHit.distance)
                            pHit = new RaycastHit { distance = distance, point = pRay.origin + pRay.direction * distance, transform = trans };
                    }
                }
            }
            return pHit.transform != null;
        }

        /// <summary>The distance along the ray to the triangle, or -1 when it misses.</summary>
        private static float HitTriangle(Ray pRay, Vector3 pA, Vector3 pB, Vector3 pC)
        {
            Vector3 edge1 = pB - pA;
            Vector3 edge2 = pC - pA;
            Vector3 p = Vector3.Cross(pRay.direction, edge2);
            float det = Vector3.Dot(edge1, p);
            if (MathF.Abs(det) < 1e-8f)
                return -1;
            Vector3 t = pRay.origin - pA;
            float u = Vector3.Dot(t, p) / det;
            Vector3 q = Vector3.Cross(t, edge1);
            float v = Vector3.Dot(pRay.direction, q) / det;
            if (u < 0 || v < 0 || u + v > 1)
                return -1;
            return Vector3.Dot(edge2, q) / det;
        }
    }

    /// <summary>Records the spheres of the last gizmo pass in drawnSpheres.</summary>
    public static class Gizmos
    {
        public static readonly List<(Vector3 center, float radius, Color color)> drawnSpheres = new List<(Vector3, float, Color)>();

        public static Color color { get; set; } = new Color(1, 1, 1);

        public static void DrawSphere(Vector3 pCenter, float pRadius) => drawnSpheres.Add((pCenter, pRadius, color));
    }
}
