/*
 * Tests the UI pump-and-jump effect of CUIEffectComponent and the CHintSergej slide-in. The effect
 * starts automatically or through PlayEffects, stops through StopEffects or by being disabled, and
 * eases back to rest. CHintSergej slides a RectTransform from a start marker to an end marker and
 * then scales a bubble in. Objects are built inactive, their fields are set through
 * EngineHost.SetField, and only then are they activated, so the components start with the fields
 * in place. Positions and scales are sampled after counted frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class UIEffectTests : EngineTest
    {
        /// <summary>An image at local Y 10 that pumps 1 +/- 0.1 and jumps by 5, each leg 1 s (50 frames).</summary>
        private static CUIEffectComponent BuildEffect(bool pAutomatic, out Transform pImage)
        {
            GameObject obj = new GameObject("Coin", typeof(RectTransform), typeof(Image));
            obj.transform.localPosition = new Vector3(0, 10, 0);
            obj.SetActive(false);
            CUIEffectComponent effect = obj.AddComponent<CUIEffectComponent>();
            EngineHost.SetField(effect, "automatic", pAutomatic);
            EngineHost.SetField(effect, "playPump", true);
            EngineHost.SetField(effect, "playJump", true);
            EngineHost.SetField(effect, "moveLocalPositionY", 5f);
            obj.SetActive(true);
            pImage = obj.transform;
            return effect;
        }

        private static void AssertAt(Transform pImage, float pScale, float pY)
        {
            // At a steady rate, one frame would move the scale by 0.2 / 50 = 0.004 and Y by 5 / 50
            // = 0.1, so these tolerances allow a few frames of drift.
            Assert.Equal(pScale, pImage.localScale.x, 0.02);
            Assert.Equal(pScale, pImage.localScale.y, 0.02);
            Assert.Equal(pY, pImage.localPosition.y, 0.3);
        }

        [Fact]
        public void AutomaticEffectPumpsAndJumpsThenEasesBackOnStop()
        {
            CUIEffectComponent effect = BuildEffect(true, out Transform image);
            // The effect starts low, at 0.9 and Y 10, and after about one leg reaches its peak of
            // 1.1 and Y 10 + 5 = 15.
            EngineHost.RunFrames(52);
            AssertAt(image, 1.1f, 15);
            // Each further 50 frames flips between the low end (0.9, Y 10) and the peak (1.1, Y
            // 15).
            EngineHost.RunFrames(50);
            AssertAt(image, 0.9f, 10);
            EngineHost.RunFrames(50);
            AssertAt(image, 1.1f, 15);

            // After a stop the image eases back to rest at 1 and Y 10. Thirteen frames in, it is
            // halfway from the peak: (1.1 + 1) / 2 = 1.05 and (15 + 10) / 2 = 12.5.
            effect.StopEffects();
            EngineHost.RunFrames(13);
            AssertAt(image, 1.05f, 12.5f);
            EngineHost.RunFrames(40);
            AssertAt(image, 1f, 10);
        }

        [Fact]
        public void DisablingStopsTheEffect()
        {
            CUIEffectComponent effect = BuildEffect(true, out Transform image);
            EngineHost.RunFrames(20);
            // Disabled mid-leg, the scale stays exactly where it was for the next 30 frames.
            effect.enabled = false;
            Vector3 scale = image.localScale;
            EngineHost.RunFrames(30);
            Assert.Equal(scale, image.localScale);
            // Enabled again, it starts over from the start values.
            effect.enabled = true;
            // Two frames after it is re-enabled, the image sits at the low start values of 0.9 and
            // Y 10, not at the rest value of 1.
            EngineHost.RunFrames(2);
            AssertAt(image, 0.9f, 10);
            // Enabled again before the ease-back ends, it goes on pumping and jumping.
            effect.enabled = false;
            EngineHost.RunFrames(5);
            effect.enabled = true;
            // After 52 frames it is back at the peak, just as after a fresh start.
            EngineHost.RunFrames(52);
            AssertAt(image, 1.1f, 15);
        }

        [Fact]
        public void ManualEffectStartsOnlyOnPlay()
        {
            CUIEffectComponent effect = BuildEffect(false, out Transform image);
            // Without automatic start, the image stays at rest until PlayEffects is called.
            EngineHost.RunFrames(30);
            AssertAt(image, 1f, 10);
            effect.PlayEffects();
            EngineHost.RunFrames(52);
            AssertAt(image, 1.1f, 15);
        }

        [Fact]
        public void HintSlidesSergejInThenShowsBubble()
        {
            RectTransform sergej = new GameObject("Sergej", typeof(RectTransform)).GetComponent<RectTransform>();
            RectTransform start = new GameObject("Start", typeof(RectTransform)).GetComponent<RectTransform>();
            RectTransform end = new GameObject("End", typeof(RectTransform)).GetComponent<RectTransform>();
            RectTransform bubble = new GameObject("Bubble", typeof(RectTransform)).GetComponent<RectTransform>();
            // Only x follows the start and end markers; y stays 50 throughout.
            sergej.anchoredPosition = new Vector2(0, 50);
            start.anchoredPosition = new Vector2(-100, 0);
            end.anchoredPosition = new Vector2(200, 0);
            GameObject obj = new GameObject("Hint");
            obj.SetActive(false);
            CHintSergej hint = obj.AddComponent<CHintSergej>();
            EngineHost.SetField(hint, "sergej", sergej);
            EngineHost.SetField(hint, "sergejStart", start);
            EngineHost.SetField(hint, "sergejEnd", end);
            EngineHost.SetField(hint, "bubble", bubble);
            obj.SetActive(true);

            // Showing the hint shrinks the bubble to zero at once.
            hint.ShowSergej();
            Assert.Equal(Vector3.zero, bubble.localScale);
            EngineHost.RunFrames(13);
            // After 13 frames x is near 56 on its way from -100 toward 200, and the bubble is
            // still at zero.
            Assert.Equal(56, sergej.anchoredPosition.x, 1.0);
            Assert.Equal(50, sergej.anchoredPosition.y);
            Assert.Equal(0, bubble.localScale.x);
            EngineHost.RunFrames(13);
            // By 26 frames the slide ends exactly on the end marker, and within the next 26 frames
            // the bubble grows to full size.
            Assert.Equal(200, sergej.anchoredPosition.x);
            EngineHost.RunFrames(26);
            Assert.Equal(Vector3.one, bubble.localScale);
            // No errors here, because all four fields were set, unlike in the next test.
            Assert.DoesNotContain(logs, l => l.type == LogType.Error);
        }

        [Fact]
        public void HintReportsUnassignedFieldsOnAwake()
        {
            // Built active with none of its four fields set, the hint logs one error per field,
            // naming each as CHintSergej.<field>.
            new GameObject("Hint", typeof(CHintSergej));
            Assert.Equal(4, logs.FindAll(l => l.type == LogType.Error).Count);
            Assert.Contains(logs, l => l.message.Contains("CHintSergej.bubble"));
        }
    }
}
