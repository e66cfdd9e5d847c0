/*
 * At a fixed interval of unscaled time, disables each audio source on a handle that is not
 * playing, so a timeScale of zero does not stall it. Init must come before any Update: cleanupTime
 * starts at zero, so the first Update would already call CleanUp, which reads handle.
 */
using UnityEngine;

namespace SolvoTix.Audio
{
    public class CAudioCleanup : CExtendedMonoBehaviour
    {
        #region Members

        private float cleanupInterval;
        private float cleanupTime;

        private CAudioHandleBase handle;
        #endregion

        #region Unity

        private void Update()
        {
            if (Time.unscaledTime > cleanupTime)
            {
                CleanUp();
                // The next deadline counts from now, so a long frame delays later cleanups instead
                // of running them back to back.
                cleanupTime = Time.unscaledTime + cleanupInterval;
            }
        }
        #endregion

        #region Functions

        public void Init(CAudioHandleBase pHandle, float pCleanupInterval)
        {
            cleanupInterval = pCleanupInterval;
            cleanupTime = Time.unscaledTime + pCleanupInterval;
            handle = pHandle;
        }
        private void CleanUp()
        {
            // Sources is walked two levels deep to each list of sources. A stopped source is
            // disabled, not removed, so the lists keep their entries.
            foreach (var clip in handle.Sources)
            {
                foreach (var source in clip.Value)
                {
                    for (int i = 0; i < source.Value.Count; i++)
                    {
                        if (!source.Value[i].isPlaying)
                            source.Value[i].enabled = false;
                    }
                }
            }
        }
        #endregion

    }
}
