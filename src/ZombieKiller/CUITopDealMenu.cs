using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// The top-deal popup: open while its object is active.
    /// </summary>
    public class CUITopDealMenu : MonoBehaviour
    {
        private static CUITopDealMenu openPopUp;

        private void OnEnable()
        {
            openPopUp = this;
        }

        private void OnDisable()
        {
            if (openPopUp == this)
                openPopUp = null;
        }

        /// <summary>
        /// Hides the top-deal popup when one is open.
        /// </summary>
        public static void OnTopDealPopUpClose()
        {
            if (openPopUp != null)
                openPopUp.gameObject.SetActive(false);
        }
    }
}
