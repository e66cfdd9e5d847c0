/*
 * Cuts a decal mesh out of target meshes with a box of six planes. The constructors copy each
 * target's mesh data, rotation and position and build the planes in its local space.
 * GetDecalRenderer then works only on those copies: it keeps triangles wholly inside the box,
 * clips triangles that straddle a plane, and fills world-space vertices, indices and UVs.
 * CreateDecal must follow, because it turns that output into a GameObject. The output lists only
 * grow, so each instance serves one cut.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    public class CDecalMeshCutter
    {
        /// <summary>
        /// Name given to the GameObject that CreateDecal makes.
        /// </summary>
        private const string Decal = "Decal";

        /// <summary>
        /// A border vertex this close outside a plane counts as inside, so that a cut point which
        /// rounding leaves just outside is not cut again, endlessly.
        /// </summary>
        private const float OnPlaneTolerance = 0.0001f;

        private static bool DebugEnabled = true;

        /// <summary>
        /// One entry per target; GetDecalRenderer cuts each in turn into the same output lists.
        /// </summary>
        private CDecalObject[] decalObjects;

        private Vector3 midPoint;

        private Quaternion decalRotation;

        /// <summary>
        /// Scales the averaged normal into the decal object's lift.
        /// </summary>
        private float offset;

        private float size;
        private Material material;

        /// <summary>
        /// Holds the sum of world normals of kept inner triangles while cutting. Once
        /// GetDecalRenderer ends, it holds the lift vector that CreateDecal uses as the object's
        /// position.
        /// </summary>
        private Vector3 sumNormal;
        private int normalCount;
        /// <summary>
        /// World-space output: three new vertices and three indices per kept triangle. finalUvs is
        /// filled to match finalVerts at the end of GetDecalRenderer.
        /// </summary>
        private List<Vector3> finalVerts = new List<Vector3>(4);
        private List<Vector2> finalUvs = new List<Vector2>(2);
        private List<int> finalIndicies = new List<int>(6);
        /// <summary>
        /// Flat list of straddling triangles, three vertices each, in target-local space. They are
        /// clipped in place, the list grows when a clip splits a triangle, and it is cleared for
        /// each target.
        /// </summary>
        private List<Vector3> borderVerts = new List<Vector3>();

        /// <summary>
        /// Bounds of world x and z over all kept vertices, used to spread UVs from 0 to 1. The
        /// extreme start values let the first vertex set both ends.
        /// </summary>
        private float minX = float.MaxValue;
        private float minY = float.MaxValue;
        private float maxX = -float.MaxValue;
        private float maxY = -float.MaxValue;

        /// <summary>
        /// How a triangle lies against one plane, whose positive side is outside the box. Left is
        /// wholly inside, Right is wholly outside, and Intersact straddles it.
        /// </summary>
        private enum ETriagnePosition
        {
            Left,
            Intersact,
            Right
        }

        /// <summary>
        /// Copies what the cut needs from one target: mesh vertices, normals, per-submesh indices,
        /// rotation, position, and the box planes in the target's local space. Because the planes
        /// are local, triangles are tested without moving every vertex.
        /// </summary>
        private class CDecalObject
        {
            public int[][] Indicies {get; private set;}
            public Vector3[] SourceVerts {get; private set;}
            public Vector3[] Normals {get; private set;}
            public CDecalPlanes Planes {get; private set;}
            public Quaternion Rotation {get; private set;}
            public Vector3 Position {get; private set;}

            public CDecalObject(Transform pTarget, Vector3 pMidPoint, Quaternion pDecalRotation, float pSize)
            {
                Rotation = pTarget.rotation;
                Position = pTarget.position;
                // The midpoint is made relative to the target's position here; CDecalPlanes then
                // applies the inverse rotation.
                Planes = new CDecalPlanes(pMidPoint - pTarget.position, pDecalRotation, pTarget.rotation, pSize);

                // The target needs a MeshFilter with a mesh. These reads happen at construction,
                // so the later cut only touches the copied arrays.
                Mesh mesh = pTarget.GetComponent<MeshFilter>().sharedMesh;
                SourceVerts = mesh.vertices;
                Normals = mesh.normals;

                // Each submesh's indices are later read in threes, as triangle lists.
                Indicies = new int[mesh.subMeshCount][];
                for(int i = 0; i < Indicies.Length; i++)
                    Indicies[i] = mesh.GetIndices(i);
            }
        }

        public CDecalMeshCutter(Transform pVictim, Vector3 pMidPoint, Quaternion pDecalRotation, Material pMaterial, float pSize, float pOffset)
        {
            decalObjects = new CDecalObject[1];
            decalObjects[0] = new CDecalObject(pVictim, pMidPoint, pDecalRotation, pSize);
            Init(pMidPoint, pDecalRotation, pMaterial, pSize, pOffset);
        }

        public CDecalMeshCutter(Transform[] pVictim, Vector3 pMidPoint, Quaternion pDecalRotation, Material pMaterial, float pSize, float pOffset)
        {
            decalObjects = new CDecalObject[pVictim.Length];
            for(int i = 0; i < pVictim.Length; i++)
                decalObjects[i] = new CDecalObject(pVictim[i], pMidPoint, pDecalRotation, pSize);
           
            Init(pMidPoint, pDecalRotation, pMaterial, pSize, pOffset);
        }

        public void Init(Vector3 pMidPoint, Quaternion pDecalRotation, Material pMaterial, float pSize, float pOffset)
        {
            decalRotation = pDecalRotation;
            midPoint = pMidPoint;
            material = pMaterial;
            size = pSize;
            offset = pOffset;
        }

        /// <summary>
        /// Does the whole cut without creating any Unity object, so CDecalManager can run it on a
        /// worker thread. It fills finalVerts, finalIndicies and finalUvs, and turns sumNormal into
        /// the lift.
        /// </summary>
        public void GetDecalRenderer()
        {
            for (int i = 0; i < decalObjects.Length; i++)
            {
                borderVerts.Clear();

                // First pass: each triangle is checked against the planes in order until one
                // settles it. A triangle outside one plane is dropped. One that straddles a plane
                // goes to borderVerts. Only after it passes all six inside does the last check
                // output it.
                for (int j = 0; j < decalObjects[i].Indicies.Length; j++)
                {
                    for (int k = 0; k < decalObjects[i].Indicies[j].Length; k += 3)
                    {
                        int indexA = decalObjects[i].Indicies[j][k];
                        int indexB = decalObjects[i].Indicies[j][k + 1];
                        int indexC = decalObjects[i].Indicies[j][k + 2];

                        for (int l = 0; l < decalObjects[i].Planes.Planes.Length; l++)
                        {
                            ETriagnePosition pos = ProcessTriangleFirstpass(decalObjects[i] ,indexA, indexB, indexC, decalObjects[i].Planes.Planes[l], l == decalObjects[i].Planes.Planes.Length - 1);
                            if (pos == ETriagnePosition.Right)
                                break;
                            else if (pos == ETriagnePosition.Intersact)
                            {
                                // Local vertices are copied into borderVerts, so clipping never
                                // changes the target's copied mesh arrays.
                                borderVerts.Add(decalObjects[i].SourceVerts[indexA]);
                                borderVerts.Add(decalObjects[i].SourceVerts[indexB]);
                                borderVerts.Add(decalObjects[i].SourceVerts[indexC]);
                                break;
                            }
                        }
                    }
                }

                // Second pass: borderVerts.Count is reread each step, so triangles appended by
                // clipping are also processed, starting again from plane 0. A triangle wholly
                // outside any plane stops there and is dropped. One that survives plane 5, the
                // last of CDecalPlanes' six, is output.
                for (int j = 0; j < borderVerts.Count; j += 3)
                {
                    for (int l = 0; l < decalObjects[i].Planes.Planes.Length; l++)
                        if(!ProcessBorderTriangle(decalObjects[i], j, j + 1, j + 2, decalObjects[i].Planes.Planes[l], l == 5))
                            break;
                }
            }

            // Three world normals are summed per kept triangle, so dividing by their count gives
            // their average. It is scaled by offset to give the decal object's small lift off the
            // surface. With no triangle wholly inside, the lift points back along the decal's ray.
            sumNormal = normalCount > 0 ? sumNormal / normalCount * offset : decalRotation * CVector3.forward * -offset;

            // Maps world x onto u and z onto v across the bounds of the kept vertices. For
            // example, with minX 2 and maxX 4, a vertex at x 3 gets u 0.5.
            for (int i = 0; i < finalVerts.Count; i++)
            {
                Vector2 uv = new Vector2((finalVerts[i].x - minX) / (maxX - minX), (finalVerts[i].z - minY) / (maxY - minY));
                finalUvs.Add(uv);
            }
        }

        /// <summary>
        /// Builds a new GameObject with a mesh from the cut output, so it runs after
        /// GetDecalRenderer, on Unity's main thread.
        /// </summary>
        public void CreateDecal()
        {
            GameObject obj = new GameObject(Decal, typeof(MeshFilter), typeof(MeshRenderer));
            // Vertices are already in world space, so the object's position only applies the lift
            // along the averaged normal.
            obj.transform.position = sumNormal;

            Mesh m = new Mesh();
            m.SetVertices(finalVerts);
            // All triangles go into submesh 0.
            m.SetTriangles(finalIndicies.GetArray(), 0, false);
            m.SetUVs(0, finalUvs);
            obj.GetComponent<MeshFilter>().sharedMesh = m;
            obj.GetComponent<MeshRenderer>().sharedMaterial = material;
        }

        /// <summary>
        /// Classifies one triangle against one plane using mesh-local vertices. pAddToList is true
        /// only for the last plane, and the caller stops at the first Right or Intersact. So
        /// reaching it with all three vertices inside means the triangle lies inside the whole box,
        /// and only then are its normals summed and the triangle output.
        /// </summary>
        private ETriagnePosition ProcessTriangleFirstpass(CDecalObject pDecalObject, int pIndex1, int pIndex2, int pIndex3, Plane pPlane, bool pAddToList)
        {
            Vector3 vertA = pDecalObject.SourceVerts[pIndex1];
            Vector3 vertB = pDecalObject.SourceVerts[pIndex2];
            Vector3 vertC = pDecalObject.SourceVerts[pIndex3];

            bool vertAside = pPlane.GetSide(vertA);
            bool vertBside = pPlane.GetSide(vertB);
            bool vertCside = pPlane.GetSide(vertC);

            if (vertAside && vertBside && vertCside)
                return ETriagnePosition.Right;
            else if (!vertAside && !vertBside && !vertCside)
            {
                if (pAddToList)
                {
                    // Normals are turned into world space by the target's rotation, to match the
                    // world-space output.
                    sumNormal += pDecalObject.Rotation * pDecalObject.Normals[pIndex1];
                    sumNormal += pDecalObject.Rotation * pDecalObject.Normals[pIndex2];
                    sumNormal += pDecalObject.Rotation * pDecalObject.Normals[pIndex3];
                    normalCount += 3;
                    AddTriangle(pDecalObject, vertA, vertB, vertC);
                }
                return ETriagnePosition.Left;
            }
            return ETriagnePosition.Intersact;
        }

        #region Utils
        private void Debug(Vector3 pMidPoint, Quaternion pRotation, float pSize)
        {
            Color col = new Color(0,0.7f,1,0.1f);
            Matrix4x4 m = Matrix4x4.TRS(pMidPoint, pRotation, CVector3.one);
            Color col2 = new Color(0,0.7f,1,1);
        }

        /// <summary>
        /// Moves three local vertices into world space by the target's rotation and position. It
        /// appends them with their own three indices and widens the UV bounds.
        /// </summary>
        private void AddTriangle(CDecalObject pDecalObject, Vector3 pVert1, Vector3 pVert2, Vector3 pVert3)
        {
            Vector3 tempA = pDecalObject.Rotation * pVert1 + pDecalObject.Position;
            Vector3 tempB = pDecalObject.Rotation * pVert2 + pDecalObject.Position;
            Vector3 tempC = pDecalObject.Rotation * pVert3 + pDecalObject.Position;
            finalVerts.Add(tempA);
            finalVerts.Add(tempB);
            finalVerts.Add(tempC);
            CheckMinMax(tempA);
            CheckMinMax(tempB);
            CheckMinMax(tempC);

            // For example, after the first triangle the count is 3, which gives indices 0, 1 and
            // 2.
            int finalOffset = finalVerts.Count;
            finalIndicies.Add(finalOffset - 3);
            finalIndicies.Add(finalOffset - 2);
            finalIndicies.Add(finalOffset - 1);
        }

        /// <summary>
        /// The vector's z is tracked in minY and maxY, matching the v coordinate in
        /// GetDecalRenderer.
        /// </summary>
        private void CheckMinMax(Vector3 pVec)
        {
            if (minX > pVec.x)
                minX = pVec.x;

            if (maxX < pVec.x)
                maxX = pVec.x;

            if (minY > pVec.z)
                minY = pVec.z;

            if (maxY < pVec.z)
                maxY = pVec.z;
        }

        /// <summary>
        /// Clips the border triangle in slots pVert1 to pVert3 against one plane, in place. It
        /// returns false when all three vertices lie outside, which drops the triangle. Otherwise
        /// each outside vertex is pulled onto the plane, and on the last plane the result is
        /// output.
        /// </summary>
        private bool ProcessBorderTriangle(CDecalObject pDecalObject, int pVert1, int pVert2, int pVert3, Plane pPlane, bool pLastPlane)
        {
            Vector3 vertA = borderVerts[pVert1];
            Vector3 vertB = borderVerts[pVert2];
            Vector3 vertC = borderVerts[pVert3];

            bool vertAside = pPlane.GetDistanceToPoint(vertA) > OnPlaneTolerance;
            bool vertBside = pPlane.GetDistanceToPoint(vertB) > OnPlaneTolerance;
            bool vertCside = pPlane.GetDistanceToPoint(vertC) > OnPlaneTolerance;

            if (vertAside && vertBside && vertCside)
                return false;

            // The sides are read before clipping. With two vertices outside, the first call moves
            // both onto the plane, and the second call finds them there and leaves them near where
            // they are.
            if (vertAside)
                CheckBorderTriangle(pVert1, vertBside, pVert2, vertCside, pVert3, pPlane);
            if (vertBside)
                CheckBorderTriangle(pVert2, vertAside, pVert1, vertCside, pVert3, pPlane);
            if (vertCside)
                CheckBorderTriangle(pVert3, vertAside, pVert1, vertBside, pVert2, pPlane);

            if (pLastPlane)
            {
                AddTriangle(pDecalObject, borderVerts[pVert1], borderVerts[pVert2], borderVerts[pVert3]);
            }
            return true;
        }

        /// <summary>
        /// Clips around one outside vertex, given by its slot. With both other vertices inside, the
        /// cut leaves a quad: the outside vertex moves to its cut on the second edge, and a new
        /// triangle made of both cut points and the third vertex covers the rest. With one other
        /// vertex also outside, both outside vertices move to their cuts towards the inside one.
        /// </summary>
        private void CheckBorderTriangle(int pPositiveVert, bool pSecondVertSide, int pSecondVert, bool pThirtVertSide, int pThirtVert, Plane pPlane)
        {
            Vector3 inter1;
            Vector3 inter2;

            if (!pSecondVertSide && !pThirtVertSide)
            {
                inter1 = GetIntersactPoint(pPlane, borderVerts[pPositiveVert], borderVerts[pSecondVert]);
                inter2 = GetIntersactPoint(pPlane, borderVerts[pPositiveVert], borderVerts[pThirtVert]);
                // Writing into the slot keeps the clipped triangle (inter1, second, third) in
                // place for the planes still to come.
                borderVerts[pPositiveVert] = inter1;

                // The appended triangle keeps the winding of the triangle's three slots. When the
                // second vertex's slot comes just before the positive one's, that order is
                // (inter1, inter2, third); else it is the reverse.
                if ((pSecondVert - pPositiveVert + 3) % 3 == 2)
                {
                    borderVerts.Add(inter1);
                    borderVerts.Add(inter2);
                    borderVerts.Add(borderVerts[pThirtVert]);
                }
                else
                {
                    borderVerts.Add(borderVerts[pThirtVert]);
                    borderVerts.Add(inter2);
                    borderVerts.Add(inter1);
                }
            }
            else if (!pSecondVertSide)
            {
                inter1 = GetIntersactPoint(pPlane, borderVerts[pPositiveVert], borderVerts[pSecondVert]);
                inter2 = GetIntersactPoint(pPlane, borderVerts[pThirtVert], borderVerts[pSecondVert]);
                borderVerts[pPositiveVert] = inter1;
                borderVerts[pThirtVert] = inter2;
            }
            else if (!pThirtVertSide)
            {
                inter1 = GetIntersactPoint(pPlane, borderVerts[pPositiveVert], borderVerts[pThirtVert]);
                inter2 = GetIntersactPoint(pPlane, borderVerts[pSecondVert], borderVerts[pThirtVert]);
                borderVerts[pPositiveVert] = inter1;
                borderVerts[pSecondVert] = inter2;
            }
        }

        private Vector3 GetIntersactPoint(Plane pPlane, Vector3 pPointA, Vector3 pPointB)
        {
            // This is the fraction along A to B where the signed distance reaches zero. For
            // example, dA = 0.3 and dB = -0.1 give 0.75. A point that an earlier cut already moved
            // onto the plane is its own intersection.
            float distanceA = pPlane.GetDistanceToPoint(pPointA);
            float lambda = distanceA == 0 ? 0 : distanceA / (distanceA - pPlane.GetDistanceToPoint(pPointB));

            Vector3 difference = pPointB - pPointA;
            return pPointA + lambda * difference;
        }

        #endregion

        ~CDecalMeshCutter()
        {
            finalVerts = null;
            finalIndicies = null;
            finalUvs = null;
            borderVerts = null;
            material = null;
        }

    }
}
