using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZombieKiller;

namespace Example
{
    /// <summary>
    /// The host's part for the main menu, run as an Android player: the game's, the menu's and
    /// the analytics singletons, the in-app billing, the effects' blank objects, the closed
    /// top-deal popup and the free-money button with its text, button and highlight.
    /// </summary>
    public static class MenuScene
    {
        private static readonly string[] Effects = { "bonusForVideoEffect", "buyTopDealEffect", "buySmallPackEffect", "buyNormalPackEffect", "buyMonsterPackEffect" };

        public static CFreeMoneyButton Build()
        {
            Application.platform = RuntimePlatform.Android;
            SceneManager.SetActiveScene(SceneManager.CreateScene("MainMenu"));
            new GameObject("CZombieKiller", typeof(CZombieKiller));
            new GameObject("CGoogleAnalytics", typeof(CGoogleAnalytics));
            new GameObject("CGooglePlayInAppBilling", typeof(CGooglePlayInAppBilling));
            CMainMenuController menu = new GameObject("CMainMenuController", typeof(CMainMenuController)).GetComponent<CMainMenuController>();
            foreach (string effectName in Effects)
            {
                GameObject effect = new GameObject(effectName);
                effect.SetActive(false);
                EngineHost.SetField(menu.effectsManager, effectName, effect);
            }
            new GameObject("TopDealPopUp", typeof(CUITopDealMenu)).SetActive(false);

            Text rewardText = new GameObject("RewardText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            GameObject buttonObject = new GameObject("FreeMoneyButton", typeof(RectTransform));
            buttonObject.SetActive(false);
            CFreeMoneyButton freeMoney = buttonObject.AddComponent<CFreeMoneyButton>();
            EngineHost.SetField(freeMoney, "textReward", rewardText);
            EngineHost.SetField(freeMoney, "freeMoneyButton", buttonObject.AddComponent<Button>());
            EngineHost.SetField(freeMoney, "highlight", buttonObject.AddComponent<CScaleAnimationComponent>());
            buttonObject.SetActive(true);
            return freeMoney;
        }

        /// <summary>Runs frames until the button turns interactable, at most pMaxFrames.</summary>
        public static bool WaitForButton(CFreeMoneyButton pButton, int pMaxFrames)
        {
            Button button = pButton.GetComponent<Button>();
            for (int i = 0; i < pMaxFrames && !button.IsInteractable(); i++)
                EngineHost.RunFrame();
            return button.IsInteractable();
        }
    }
}
