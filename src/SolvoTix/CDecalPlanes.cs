/*
 * Builds the six planes of a cube around the decal midpoint, in the target's local space. The
 * decal rotation is combined with the inverse target rotation, and the midpoint, already relative
 * to the target's position, is rotated by that inverse. Each normal is the decal's forward,
 * unturned or turned by 90 or 180 degrees. Each plane sits pSize out along its normal, so the
 * cube's edge is twice pSize, normals point away from the centre, and a positive side means
 * outside. The cutter treats index 5 as the last plane.
 */
using UnityEngine;

namespace SolvoTix
{
    public class CDecalPlanes
    {
        public CDecalPlanes(Vector3 pMidPoint, Quaternion pRotation, Quaternion pVictimRotation, float pSize)
        {
            Planes = new Plane[6]{
                new Plane(),
                new Plane(),
                new Plane(),
                new Plane(),
                new Plane(),
                new Plane()
            };

            // The inverse carries world directions and offsets into the target's local frame.
            pVictimRotation = Quaternion.Inverse(pVictimRotation);
            Quaternion decalRotation = pVictimRotation * pRotation;

            Vector3 direction = decalRotation * CVector3.forward;
            Vector3 normal = direction;
            // The local midpoint is pushed out by pSize along the normal, so this face lies pSize
            // from the centre.
            Vector3 position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[0].SetNormalAndPosition(normal, position);

            direction = decalRotation * Quaternion.Euler(0, 90, 0) * CVector3.forward;
            normal = direction;
            position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[1].SetNormalAndPosition(normal, position);

            direction = decalRotation * Quaternion.Euler(0, -90, 0) * CVector3.forward;
            normal = direction;
            position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[2].SetNormalAndPosition(normal, position);

            direction = decalRotation * Quaternion.Euler(-90, 0, 0) * CVector3.forward;
            normal = direction;
            position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[3].SetNormalAndPosition(normal, position);

            direction = decalRotation * Quaternion.Euler(90, 0, 0) * CVector3.forward;
            normal = direction;
            position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[4].SetNormalAndPosition(normal, position);

            // Plane 5 faces opposite plane 0, closing the box behind the midpoint.
            direction = decalRotation * Quaternion.Euler(0, 180, 0) * CVector3.forward;
            normal = direction;
            position = pVictimRotation * pMidPoint + normal * pSize;
            Planes[5].SetNormalAndPosition(normal, position);
        }

        public Plane[] Planes {get; private set;}

    }
}
