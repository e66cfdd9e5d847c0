/*
 * Tests decal placement by CDecalManager. Placement is triggered either by clicks on the scene
 * that DecalScene builds, with zero or two worker threads, or by direct AddDecal calls on one or
 * several targets. The placed mesh must hold only the cut triangles, with one index and one UV per
 * vertex. It must also stay near the hit point, have UVs that span 0 to 1, and sit slightly off
 * the surface along the targets' normal.
 */
using Example;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DecalTests : EngineTest
    {
        /// <summary>
        /// The screen middle, by contrast, hits where the box's sides fall on the plane's grid
        /// lines.
        /// </summary>
        private static readonly Vector3 PlaneClick = new Vector3(430, 320, 0);

        /// <summary>The decal holds the plane's triangles cut to its 2-unit box around the hit, with a UV each.</summary>
        private static void AssertCutToBox(GameObject pDecal)
        {
            Mesh mesh = pDecal.GetComponent<MeshFilter>().sharedMesh;
            Vector3[] vertices = mesh.vertices;
            Assert.NotEmpty(vertices);
            // One index per vertex, so the decal's triangles share no vertices.
            Assert.Equal(vertices.Length, mesh.GetIndices(0).Length);
            Assert.Equal(vertices.Length, mesh.uv.Length);
            Vector3 hit = GameObject.Find("Obtaria Testing").transform.position;
            foreach (Vector3 v in vertices)
            {
                // The vertices themselves stay on the floor at y = 0; the lift is carried by the
                // decal's transform, which PlaceDecal reads.
                Assert.Equal(0, v.y, 4);
                // The limit 1.75 covers the box's half-diagonal in the floor plane, sqrt(1 + 1) ≈
                // 1.414, with some slack.
                Assert.True((v - hit).magnitude <= 1.75f, "vertex " + v + " lies outside the box around " + hit);
            }
            AssertUvsSpanDecal(mesh);
        }

        /// <summary>The UVs run from 0 to 1 across the decal, along the floor's width and depth.</summary>
        private static void AssertUvsSpanDecal(Mesh pMesh)
        {
            // Min starts at 1 and max at 0, so a mesh whose UVs don't reach both ends fails the
            // check.
            Vector2 min = new Vector2(1, 1), max = new Vector2(0, 0);
            foreach (Vector2 uv in pMesh.uv)
            {
                min = new Vector2(System.Math.Min(min.x, uv.x), System.Math.Min(min.y, uv.y));
                max = new Vector2(System.Math.Max(max.x, uv.x), System.Math.Max(max.y, uv.y));
            }
            Assert.Equal((0f, 0f, 1f, 1f), (min.x, min.y, max.x, max.y));
        }

        /// <summary>A square of two triangles spanned by the half sides pA and pB, facing along Cross(pB, pA).</summary>
        private static Transform BuildQuad(Vector3 pA, Vector3 pB, Vector3 pPosition, Quaternion pRotation)
        {
            Mesh mesh = new Mesh();
            // The corners go round the square. With a = (10,0,0) and b = (0,10,0), they are
            // (-10,-10), (-10,10), (10,10) and (10,-10) in x and y.
            mesh.vertices = new[] { -pA - pB, -pA + pB, pA + pB, pA - pB };
            // For those values Cross(b, a) is (0,0,-100), so the normal is -z.
            Vector3 normal = Vector3.Cross(pB, pA).normalized;
            mesh.normals = new[] { normal, normal, normal, normal };
            mesh.SetTriangles(new[] { 0, 1, 2, 0, 2, 3 }, 0, true);
            GameObject quad = new GameObject("Quad", typeof(MeshFilter));
            quad.GetComponent<MeshFilter>().sharedMesh = mesh;
            quad.transform.position = pPosition;
            quad.transform.rotation = pRotation;
            return quad.transform;
        }

        private static Mesh PlaceDecal(Transform[] pTargets, Vector3 pMidPoint, Quaternion pRotation, out Vector3 pLift)
        {
            // The decal is found afterwards by its name, Decal.
            GameObject.Find("Decal Manager").GetComponent<CDecalManager>().AddDecal(pTargets, pMidPoint, pRotation, new Material(), 1);
            GameObject decal = GameObject.Find("Decal");
            // Renamed so that the next PlaceDecal call's Find returns the new decal rather than
            // this one.
            decal.name = "Placed";
            // The decal's position is only the lift: in the two-target test its x stays 0 even
            // though the hit's x is 0.3.
            pLift = decal.transform.position;
            return decal.GetComponent<MeshFilter>().sharedMesh;
        }

        [Theory]
        [InlineData(430, 320)]
        // The middle of the screen hits the plane where the box's sides lie on its grid lines.
        [InlineData(400, 300)]
        public void ClickOnPlanePlacesDecalAtOnceWithoutThreads(float pX, float pY)
        {
            DecalScene.Build(0);
            // With zero threads, the one frame after the click is enough for the decal to exist.
            EngineHost.Click(new Vector3(pX, pY, 0));
            EngineHost.RunFrame();
            AssertCutToBox(GameObject.Find("Decal"));
        }

        [Fact]
        public void ClickOnPlanePlacesDecalThroughWorkerThreads()
        {
            // With two worker threads the frame only starts the work, and WaitForDecal(200) then
            // waits for the result to appear.
            DecalScene.Build(2);
            EngineHost.Click(PlaneClick);
            EngineHost.RunFrame();
            // No decal exists right after the frame, which shows the cut runs off the main thread.
            Assert.Null(GameObject.Find("Decal"));
            AssertCutToBox(DecalScene.WaitForDecal(200));
        }

        [Fact]
        public void DecalOverSeveralTargetsCutsEachOnceAndLiftsAlongTheirNormals()
        {
            DecalScene.Build(0);
            Transform floor = GameObject.Find("Plane").transform;
            // Turned 90° about y, this plane stays horizontal like the floor but has its triangles
            // laid out differently.
            Transform turned = GameObject.CreatePrimitive(PrimitiveType.Plane).transform;
            turned.rotation = Quaternion.Euler(0, 90, 0);
            Vector3 hit = new Vector3(0.3f, 0, 0.6f);
            int floorCount = PlaceDecal(new[] { floor }, hit, Quaternion.Euler(90, 0, 0), out _).vertices.Length;
            int turnedCount = PlaceDecal(new[] { turned }, hit, Quaternion.Euler(90, 0, 0), out _).vertices.Length;
            Mesh both = PlaceDecal(new[] { floor, turned }, hit, Quaternion.Euler(90, 0, 0), out Vector3 lift);
            // Cutting both targets together gives exactly the sum of the separate counts, so no
            // target is cut twice or skipped.
            Assert.Equal(floorCount + turnedCount, both.vertices.Length);
            // Both targets face +y, so the lift of 0.0003 lies along y with no x part.
            Assert.Equal(0.0003f, lift.y, 6);
            Assert.Equal(0, lift.x, 6);
            AssertUvsSpanDecal(both);
        }

        [Fact]
        public void DecalOnWallOfLargeTrianglesFacesLikeTheWallAndLiftsTowardTheRay()
        {
            DecalScene.Build(0);
            // A wall 20 units wide, facing -z and turned about it; no triangle lies wholly in the box.
            Transform wall = BuildQuad(new Vector3(10, 0, 0), new Vector3(0, 10, 0), new Vector3(30, 5, 0), Quaternion.Euler(0, 0, 30));
            // The hit lies 0.3 right of and 0.2 above the wall's centre at (30,5,0); the 30° turn
            // about z keeps the wall in the plane z = 0.
            Mesh decal = PlaceDecal(new[] { wall }, new Vector3(30.3f, 5.2f, 0), Quaternion.identity, out Vector3 lift);
            // The lift should be (0,0,-0.0001) within 1e-7, along the wall's -z normal.
            Assert.True((lift - new Vector3(0, 0, -0.0001f)).magnitude < 1e-7f, "lift " + lift);
            Vector3[] vertices = decal.vertices;
            Assert.NotEmpty(vertices);
            // Every three vertices form one triangle. A cross product whose z is at most about 0
            // means the triangle faces -z like the wall.
            for (int i = 0; i < vertices.Length; i += 3)
                Assert.True(Vector3.Cross(vertices[i + 1] - vertices[i], vertices[i + 2] - vertices[i]).z < 1e-6f, "triangle " + i / 3 + " faces away");
        }

        [Fact]
        public void DecalOverSmallTargetWhollyInsideSpansItsUvs()
        {
            DecalScene.Build(0);
            // A 1 by 1 tile turned 45° about y has a half-diagonal of about 0.707, so it lies
            // wholly within the 2-unit box around its centre.
            Transform tile = BuildQuad(new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0.5f), new Vector3(20, 0, 20), Quaternion.Euler(0, 45, 0));
            Mesh decal = PlaceDecal(new[] { tile }, new Vector3(20, 0, 20), Quaternion.Euler(90, 0, 0), out _);
            // Kept whole, its two triangles give 6 vertices, yet the UVs must still reach 0 and 1.
            Assert.Equal(6, decal.vertices.Length);
            AssertUvsSpanDecal(decal);
        }

        [Fact]
        public void ClickThatHitsNothingPlacesNothing()
        {
            DecalScene.Build(0);
            // A point near the bottom edge of the screen is expected to hit nothing, so
            // WaitForDecal(3) must return null.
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
            // The plane primitive has an 11 by 11 grid of vertices, which gives 121 spheres. Its
            // corners lie at ±5 in x and z and are raised here by the plane's y of 1.
            Assert.Equal(121, Gizmos.drawnSpheres.Count);
            // Every sphere has radius 0.5 and a colour whose r, g and b sum to 1.
            Assert.All(Gizmos.drawnSpheres, s => Assert.Equal((1f, 0.5f), (s.color.r + s.color.g + s.color.b, s.radius)));
            Assert.Contains(Gizmos.drawnSpheres, s => s.center.x == -5 && s.center.y == 1 && s.center.z == -5);
        }
    }
}
