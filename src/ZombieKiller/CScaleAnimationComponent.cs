/*
 * Drives the pulse with a LeanTween value tween from 1 to pulseScale over pulseTime, ping-ponging
 * without end and multiplying the scale saved in Awake: by default, up to 1.1 times in 0.5 seconds
 * and back. StopPulseInstant cancels every LeanTween tween on the object, clears pulsing and
 * restores that scale.
 */
using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Pulses its object's scale between its start scale and pulseScale times it.
    /// </summary>
    public class CScaleAnimationComponent : MonoBehaviour
    {
        [SerializeField]
        private float pulseScale = 1.1f;
        [SerializeField]
        private float pulseTime = 0.5f;

        private bool pulsing;
        private Vector3 startScale;

        private void Awake()
        {
            startScale = transform.localScale;
        }

        public bool ActivatedPulse()
        {
            return pulsing;
        }

        public void StartPulse()
        {
            pulsing = true;
            LeanTween.value(gameObject, SetScale, 1, pulseScale, pulseTime).setLoopPingPong();
        }

        public void StopPulseInstant()
        {
            LeanTween.cancel(gameObject);
            pulsing = false;
            transform.localScale = startScale;
        }

        private void SetScale(float pScale)
        {
            transform.localScale = startScale * pScale;
        }
    }
}
