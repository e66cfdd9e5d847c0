/*
 * In the editor gizmo pass, draws a sphere of sphereRadius at each vertex of this object's
 * MeshFilter mesh, placed by trans's position and rotation.
 */
using UnityEngine;

namespace SolvoTix
{
    public class CVertexVizualizer : CExtendedMonoBehaviour
    {
        [SerializeField]
        private Color color = Color.red;

        [SerializeField]
        private float sphereRadius = 0.025f;

        private void OnDrawGizmos()
        {
            Mesh m = GetComponent<MeshFilter>().sharedMesh;
            // The vertex array is read once, outside the loop.
            Vector3[] vertices =m.vertices; 
         
            for (var i = 0; i < vertices.Length; ++i)
            {
                Gizmos.color = color;
                Vector3 worldSpace = trans.position + trans.rotation * vertices[i];
                Gizmos.DrawSphere(worldSpace, sphereRadius);
            }
        }
    }
}
