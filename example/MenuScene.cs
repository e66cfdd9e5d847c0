using UnityEngine;
using UnityEngine.UI;
using ZombieKiller;

namespace Example
{
    /// <summary>
    /// The host's part for the main menu: the game's and the menu's singletons, the bonus effect's
    /// blank object and the free-money button with its text, button and highlight.
    /// </summary>
    public static class MenuScene
    {
        public static CFreeMoneyButton Build()
        {
            new GameObject("CZombieKiller", typeof(CZombieKiller));
            CMainMenuController menu = new GameObject("CMainMenuController", typeof(CMainMenuController)).GetComponent<CMainMenuController>();
            GameObject bonusEffect = new GameObject("BonusForVideoEffect");
            bonusEffect.SetActive(false);
            EngineHost.SetField(menu.effectsManager, "bonusForVideoEffect", bonusEffect);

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
