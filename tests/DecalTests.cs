using Example;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DecalTests : EngineTest
    {
        private static readonly Vector3 PlaneClick = new Vector3(430, 320, 0);

        /// <summary>The decal holds the plane's triangles cut to its 2-unit box around the hit, with a UV each.</summary>
        private static void AssertCutToBox(GameObject pDecal)
        {
            Mesh mesh = pDecal.GetComponent<MeshFilter>().sharedMesh;
            Vector3[] vertices = mesh.vertices;
            Assert.NotEmpty(vertices);
            Assert.Equal(vertices.Length, mesh.GetIndices(0).Length);
            Assert.Equal(vertices.Length, mesh.uv.Length);
            Vector3 hit = GameObject.Find("Obtaria Testing").transform.position;
            foreach (Vector3 v in vertices)
            {
                Assert.Equal(0, v.y, 4);
                Assert.True((v - hit).magnitude <= 1.75f, "vertex " + v + " lies outside the box around " + hit);
            }
            float minV = 1, maxV = 0;
            foreach (Vector2 uv in mesh.uv)
            {
                Assert.True(uv.x >= -0.01f && uv.x <= 1.01f && uv.y >= -0.01f && uv.y <= 1.01f, "uv " + uv);
                minV = System.Math.Min(minV, uv.y);
                maxV = System.Math.Max(maxV, uv.y);
            }
            // The UVs span the decal along the floor's depth too.
            Assert.True(maxV - minV > 0.5f);
        }

        [Fact]
        public void ClickOnPlanePlacesDecalAtOnceWithoutThreads()
        {
            DecalScene.Build(0);
            EngineHost.Click(PlaneClick);
            EngineHost.RunFrame();
            AssertCutToBox(GameObject.Find("Decal"));
        }

        [Fact]
        public void ClickOnPlanePlacesDecalThroughWorkerThreads()
        {
            DecalScene.Build(2);
            EngineHost.Click(PlaneClick);
            EngineHost.RunFrame();
            Assert.Null(GameObject.Find("Decal"));
            AssertCutToBox(DecalScene.WaitForDecal(200));
        }

        [Fact]
        public void ClickThatHitsNothingPlacesNothing()
        {
            DecalScene.Build(0);
            EngineHost.Click(new Vector3(400, 599, 0));
            Assert.Null(DecalScene.WaitForDecal(3));
        }

        [Fact]
        public void VertexVizualizerDrawsSphereAtEachVertex()
        {
            GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
            plane.transform.position = new Vector3(0, 1, 0);
            CVertexVizualizer vizualizer = plane.AddComponent<CVertexVizualizer>();
            EngineHost.SetField(vizualizer, "sphereRadius", 0.5f);
            EngineHost.RunFrame();
            Assert.Equal(121, Gizmos.drawnSpheres.Count);
            Assert.All(Gizmos.drawnSpheres, s => Assert.Equal((1f, 0.5f), (s.color.r + s.color.g + s.color.b, s.radius)));
            Assert.Contains(Gizmos.drawnSpheres, s => s.center.x == -5 && s.center.y == 1 && s.center.z == -5);
        }
    }
}
