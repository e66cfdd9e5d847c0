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

        public void BonusForVideoEffect()
        {
            bonusForVideoEffect.SetActive(true);
        }
    }
}
