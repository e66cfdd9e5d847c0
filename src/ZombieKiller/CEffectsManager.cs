/*
 * Each method turns one effect object on and none turns it off, so an effect stays active until
 * other code hides it, and calling again while it is active sends no new OnEnable. The five
 * objects come from serialized fields, and an unassigned one fails when its method runs.
 */
using System;
using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Plays the menu's effects by activating each effect's object.
    /// </summary>
    [Serializable]
    public class CEffectsManager
    {
        [SerializeField]
        private GameObject bonusForVideoEffect;
        [SerializeField]
        private GameObject buyTopDealEffect;
        [SerializeField]
        private GameObject buySmallPackEffect;
        [SerializeField]
        private GameObject buyNormalPackEffect;
        [SerializeField]
        private GameObject buyMonsterPackEffect;

        public void BonusForVideoEffect()
        {
            bonusForVideoEffect.SetActive(true);
        }

        public void BuyTopDealEffect()
        {
            buyTopDealEffect.SetActive(true);
        }

        public void BuySmallPackEffect()
        {
            buySmallPackEffect.SetActive(true);
        }

        public void BuyNormalPackEffect()
        {
            buyNormalPackEffect.SetActive(true);
        }

        public void BuyMonsterPackEffect()
        {
            buyMonsterPackEffect.SetActive(true);
        }
    }
}
