/*
 * Turns each AddDecal call into a CDecalMeshCutter. It either cuts and builds the decal at once
 * or, when threadCount is above zero, queues it. Update drives the queued path: it builds the
 * decal of each cutter whose thread has ended, then starts queued cutters in free slots in arrival
 * order. At most threadCount cuts run at once. Only GetDecalRenderer runs on worker threads here,
 * and runningThreads is sized once in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Threading;

namespace SolvoTix
{
    public class CDecalManager : CExtendedMonoBehaviour
    {
        [SerializeField, Range(0, 6)]
        private int threadCount;
        private CDecalThread[] runningThreads;

        private float _offset;
        private List<CDecalMeshCutter> queuedDecals = new List<CDecalMeshCutter>();
        #region Properties

        /// <summary>
        /// Each read raises the stored offset, so each new decal lifts a little further than the
        /// last. It grows by 0.0001 per read until it passes 0.001; after that both additions apply
        /// and each read adds 0.0002.
        /// </summary>
        private float offset
        {
            get
            {
                _offset += 0.0001f;
                if (_offset > 0.001)
                    _offset += 0.0001f;
                return _offset;
            }
        }

        #endregion

        #region Unity

        private void Awake()
        {
            Init();
        }

        private void Update()
        {
            if (threadCount > 0)
            {
                for (int i = 0; i < runningThreads.Length; i++)
                {
                    if (runningThreads[i] == null)
                        continue;

                    // An ended thread means its cut is finished, so the mesh object is built here
                    // and the slot is freed for the queue below.
                    if (!runningThreads[i].Thread.IsAlive)
                    {
                        runningThreads[i].Cutter.CreateDecal();
                        runningThreads[i] = null;
                    }
                }

                if (queuedDecals.Count > 0)
                {
                    for (int i = 0; i < runningThreads.Length; i++)
                    {
                        if (runningThreads[i] == null)
                        {
                            // The oldest queued cutter takes the free slot, and its
                            // GetDecalRenderer runs on the new thread.
                            runningThreads[i] = new CDecalThread(queuedDecals[0],new Thread(queuedDecals[0].GetDecalRenderer));
                            runningThreads[i].Thread.Start();
                            queuedDecals.RemoveAt(0);
                            // Stops once the queue is empty, since the next free slot would read
                            // queuedDecals[0] from an empty list.
                            if (queuedDecals.Count == 0)
                                break;
                        }

                    }
                }
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Cuts all targets into a single decal mesh. The offset property is read once per call,
        /// which raises the lift for later decals.
        /// </summary>
        public void AddDecal(Transform[] pTargets, Vector3 pMidPoint, Quaternion pDecalRotation, Material pMaterial, float pSize)
        {
            CDecalMeshCutter cutter = new CDecalMeshCutter(pTargets, pMidPoint, pDecalRotation, pMaterial, pSize, offset);
            // With no worker threads, the cut and the mesh build both run now on the caller's
            // thread.
            if (threadCount == 0)
            {
                cutter.GetDecalRenderer();
                cutter.CreateDecal();
            }
            else
                queuedDecals.Add(cutter);
        }

        public void AddDecal(Transform pTargets, Vector3 pMidPoint, Quaternion pDecalRotation, Material pMaterial, float pSize)
        {
            CDecalMeshCutter cutter = new CDecalMeshCutter(pTargets, pMidPoint, pDecalRotation, pMaterial,pSize,offset);

            if(threadCount == 0)
            {
                cutter.GetDecalRenderer();
                cutter.CreateDecal();
            }
            else
                queuedDecals.Add(cutter);
        }

        private void Init()
        {
            runningThreads = new CDecalThread[threadCount];
        }
        #endregion

        /// <summary>
        /// Pairs a cutter with the thread running its GetDecalRenderer, so Update can build the
        /// decal once that thread ends.
        /// </summary>
        private class CDecalThread
        {
            public CDecalMeshCutter Cutter {get; private set;}
            public Thread Thread {get;private set;}

            public CDecalThread(CDecalMeshCutter pCutter,Thread pThread)
            {
                Cutter = pCutter;
                Thread = pThread;
            }
        }
    }
}
