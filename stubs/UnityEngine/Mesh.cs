// Stand-in for the Unity engine: meshes and the components that hold them. There is no renderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Plane
    }

    public class Mesh : Object
    {
        private Vector3[] meshVertices = new Vector3[0];
        private Vector3[] meshNormals = new Vector3[0];
        private Vector2[] meshUvs = new Vector2[0];
        private readonly List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices
        {
            get => (Vector3[])meshVertices.Clone();
            set => meshVertices = (Vector3[])value.Clone();
        }

        public Vector3[] normals
        {
            get => (Vector3[])meshNormals.Clone();
            set => meshNormals = (Vector3[])value.Clone();
        }

        /// <summary>
        /// Read-only here; Unity's uv can also be set directly.
        /// </summary>
        public Vector2[] uv => (Vector2[])meshUvs.Clone();

        public int subMeshCount => subMeshes.Count;

        public int[] GetIndices(int pSubMesh) => (int[])subMeshes[pSubMesh].Clone();

        public void SetVertices(List<Vector3> pVertices) => meshVertices = pVertices.ToArray();

        /// <summary>
        /// pCalculateBounds is ignored, as this Mesh keeps no bounds. An index past the end grows
        /// the list, where Unity reports an error unless subMeshCount was raised first.
        /// </summary>
        public void SetTriangles(int[] pTriangles, int pSubMesh, bool pCalculateBounds)
        {
            while (subMeshes.Count <= pSubMesh)
                subMeshes.Add(new int[0]);
            subMeshes[pSubMesh] = (int[])pTriangles.Clone();
        }

        /// <summary>The stand-in keeps the first UV channel only.</summary>
        public void SetUVs(int pChannel, List<Vector2> pUvs)
        {
            if (pChannel == 0)
                meshUvs = pUvs.ToArray();
        }

        /// <summary>Unity's plane: 10 by 10 units in XZ, 11 by 11 vertices, normals up.</summary>
        internal static Mesh CreatePlane()
        {
            const int side = 11;
            Vector3[] verts = new Vector3[side * side];
            Vector3[] norms = new Vector3[side * side];
            for (int j = 0; j < side; j++)
            {
                for (int i = 0; i < side; i++)
                {
                    verts[j * side + i] = new Vector3(i - 5, 0, j - 5);
                    norms[j * side + i] = Vector3.up;
                }
            }
            // Clockwise seen from above, so that the faces look up.
            List<int> triangles = new List<int>();
            for (int j = 0; j < side - 1; j++)
            {
                for (int i = 0; i < side - 1; i++)
                {
                    int a = j * side + i;
                    triangles.AddRange(new[] { a, a + side, a + 1, a + side, a + side + 1, a + 1 });
                }
            }
            // No UVs are set, unlike Unity's plane, so uv stays empty.
            Mesh mesh = new Mesh { name = "Plane", meshVertices = verts, meshNormals = norms };
            mesh.SetTriangles(triangles.ToArray(), 0, true);
            return mesh;
        }
    }

    public class Material : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial { get; set; }
    }

    public class MeshCollider : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
