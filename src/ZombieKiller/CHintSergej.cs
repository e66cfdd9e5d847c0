/*
 * Shows a guide character on a UI panel. ShowSergej first hides the speech bubble. It then moves
 * sergej horizontally from sergejStart's anchored X to sergejEnd's anchored X over 0.5 s and keeps
 * sergej's own Y. When that move finishes, ShowBubble grows the bubble from zero to full scale
 * over another 0.5 s, so the whole entrance takes one second.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Guide write on large form down below
    /// </summary>
    public class CHintSergej : MonoBehaviour
    {
        //---- Variables // --------------------------------------------------------------------------------------------

        [SerializeField, Tooltip("Určuje souřadnici Y, X řídí sergejStart a sergejEnd")]
        private RectTransform sergej;

        [SerializeField, Tooltip("Odkaď Sergej přijede.")]
        private RectTransform sergejStart;

        [SerializeField, Tooltip("Kam Sergej dojede.")]
        private RectTransform sergejEnd;

        [SerializeField]
        private RectTransform bubble;

        // Unity call -------------

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        //---- Methods //------------------------------------------------------------------------------------------------

        public void ShowSergej()
        {
            // Zero scale keeps the bubble hidden until the slide finishes, including when
            // ShowSergej is called again.
            bubble.localScale = Vector3.zero;

            float valX = sergejStart.anchoredPosition.x;

            // Y is read once here, so the tween keeps sergej at this height throughout.
            float posY = sergej.anchoredPosition.y;

            float valEndX = sergejEnd.anchoredPosition.x;

            float tweenTime = 0.5f;

            LeanTween.value(gameObject, valX, valEndX, tweenTime).setOnUpdate
            (
                (float val) =>
                {
                    // Only X follows the tween, and the start and end transforms supply just their
                    // X values.
                    sergej.anchoredPosition = new Vector2(val, posY);
                }
            ).setOnComplete(ShowBubble);
        }

        private void ShowBubble()
        {
            float tweenTime = 0.5f;
            
            LeanTween.value(gameObject, 0f, 1, tweenTime).setOnUpdate
            (
                (float val) =>
                {
                    bubble.localScale = new Vector3(val, val, val);
                }
            );
        }
    } //class CHintSergej
}//namespace ZombieKiller
