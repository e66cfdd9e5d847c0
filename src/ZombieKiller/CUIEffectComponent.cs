/*
 * A UI Image pulses its scale and bobs its local Y position using LeanTween value tweens that only
 * write target numbers into fields. Update then copies those fields onto the transform each frame
 * while the matching running flag is set. PlayEffects starts ping-pong loops for whichever effects
 * are enabled. StopEffects cancels them and starts half-length tweens that ease scale and position
 * back to their initial values, clearing the flags when those finish. With automatic set, enabling
 * the object resets the cached values and restarts the effects, and disabling stops them.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;
namespace ZombieKiller
{
    public class CUIEffectComponent : CExtendedMonoBehaviour
    {
        #region Fields

        [SerializeField]
        [TooltipAttribute("Reference to Image.")]
        private Image image;
        [SerializeField]
        [TooltipAttribute("Play effects automaticly or not.")]
        private bool automatic;

        [SerializeField]
        private float initialScaleX = 1.0f;
        [SerializeField]
        private float initialScaleY = 1.0f;

        [Header("Effect Pump")]
        [SerializeField]
        [TooltipAttribute("Play pump effect or not.")]
        private bool playPump;
        [SerializeField]
        [TooltipAttribute("Image will pump in X axis +/- value.")]
        private float variableScaleX = 0.1f;
        [SerializeField]
        [TooltipAttribute("Image will pump in Y axis +/- value.")]
        private float variableScaleY = 0.1f;
        [SerializeField]
        [TooltipAttribute("Pump effect time of one pump .. scale x.")]
        private float pumpEffectTimeX = 1.0f;
        [SerializeField]
        [TooltipAttribute("Pump effect time of one pump .. scale y.")]
        private float pumpEffectTimeY = 1.0f;

        [Header("Effect Jump")]
        [SerializeField]
        [TooltipAttribute("Play jump effect or not.")]
        private bool playJump;
        [SerializeField]
        [TooltipAttribute("Image will be jumping in Y Axis by value.")]
        private float moveLocalPositionY;
        [SerializeField]
        [TooltipAttribute("Jump effect time.")]
        private float jumpEffectTime = 1.0f;

        private bool running;
        private bool scaleXRunning;
        private bool scaleYRunning;
        private float localScaleX = 1.0f;
        private float localScaleY = 1.0f;
        private float initialPositionY;
        private float positionY;
        private bool moveYRunning;
        #endregion

        #region Functions

        void Awake()
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            CAssert.IsAssigned(image);
            // initialPositionY is captured only here, so the jump base stays where the image sat
            // at Awake even if it is moved later.
            initialPositionY = image.gameObject.transform.localPosition.y;
        }

        void Start()
        {
            // OnEnable runs before Start on first activation, so when automatic is set the effects
            // are already running here and the running check in InitializeEffects turns this call
            // into a no-op.
            InitializeEffects();
        }

        void Update()
        {
            // After StopEffects these flags stay true until the ease-back tweens complete, so the
            // transform keeps following the returning values during that half-duration.
            if (scaleXRunning || scaleYRunning)
            {
                SetImageScale();
            }
            if (moveYRunning)
            {
                SetImagePosition();
            }
        }

        void OnEnable()
        {
            InitializeEffects();
        }

        void OnDisable()
        {
            StopEffects();
        }

        public void PlayEffects()
        {
            if(!running)
            {
                // Ease-back tweens from StopEffects may still run; they would fight the new loops
                // and clear the running flags when they complete.
                LeanTween.cancel(image.gameObject);
                // running blocks a second set of loops on repeated calls, and it becomes true even
                // when neither playPump nor playJump is set.
                running = true;
                if(playPump)
                {
                    PlayPump();
                }
                if(playJump)
                {
                    PlayJump();
                }
            }
        }

        public void StopEffects()
        {
            if(running)
            {
                // The ease-back tweens started next begin from the transform's current scale and
                // Y, so the image returns smoothly from wherever the loop left it.
                LeanTween.cancel(image.gameObject);
                StopPump();
                StopJump();
                running = false;
            }
        }

        void InitializeEffects()
        {
            if (automatic && !running)
            {
                // PlayEffects cancels every tween on the image, which also drops any pending
                // ease-back completion callbacks, so the flags are cleared here or they could stay
                // true for an effect that is not enabled.
                localScaleX = initialScaleX;
                localScaleY = initialScaleY;
                positionY = initialPositionY;
                scaleXRunning = false;
                scaleYRunning = false;
                moveYRunning = false;
                PlayEffects();
            }
        }
        #region Pump
        void PlayPump()
        {
            scaleXRunning = true;
            scaleYRunning = true;
            // With the defaults initialScaleX 1.0, variableScaleX 0.1 and pumpEffectTimeX 1.0, X
            // scale swings between 0.9 and 1.1, each leg taking one second, starting from the
            // lower bound.
            LeanTween.value(image.gameObject, SetLocalScaleX, initialScaleX - variableScaleX, initialScaleX + variableScaleX, pumpEffectTimeX).setLoopPingPong();
            LeanTween.value(image.gameObject, SetLocalScaleY, initialScaleY - variableScaleY, initialScaleY + variableScaleY, pumpEffectTimeY).setLoopPingPong();
        }

        void StopPump()
        {
            // Each return takes half a pump period, for example 0.5 seconds when pumpEffectTimeX
            // is 1.0.
            LeanTween.value(image.gameObject, SetLocalScaleX, image.gameObject.transform.localScale.x, initialScaleX, pumpEffectTimeX / 2).setOnComplete(() => { scaleXRunning = false; });
            LeanTween.value(image.gameObject, SetLocalScaleY, image.gameObject.transform.localScale.y, initialScaleY, pumpEffectTimeY / 2).setOnComplete(() => { scaleYRunning = false; });
        }

        /// <summary>
        /// The tween callbacks only store values; Update writes them to the transform.
        /// </summary>
        void SetLocalScaleX(float localX)
        {
            localScaleX = localX;
        }

        void SetLocalScaleY(float localY)
        {
            localScaleY = localY;
        }

        void SetImageScale()
        {
            // The image's Z scale is kept.
            image.gameObject.transform.localScale = new Vector3(localScaleX, localScaleY, image.gameObject.transform.localScale.z);
        }
        #endregion

        #region Jump
        void PlayJump()
        {
            moveYRunning = true;
            // The image moves between its Awake position and that position plus
            // moveLocalPositionY, so a negative value bobs downward and the default of zero leaves
            // it still.
            LeanTween.value(image.gameObject, SetPositionY, initialPositionY, initialPositionY + moveLocalPositionY, jumpEffectTime).setLoopPingPong();
        }

        void StopJump()
        {
            // The return to initialPositionY takes half of jumpEffectTime.
            LeanTween.value(image.gameObject, SetPositionY, image.gameObject.transform.localPosition.y, initialPositionY, jumpEffectTime / 2).setOnComplete(() => { moveYRunning = false; });
        }

        void SetPositionY(float pPositionY)
        {
            positionY = pPositionY;
        }

        void SetImagePosition()
        {
            // The local Z position is kept while jumping.
            image.gameObject.transform.localPosition = new Vector3(image.gameObject.transform.localPosition.x, positionY, image.gameObject.transform.localPosition.z);
        }
        #endregion
        #endregion
    }
}
