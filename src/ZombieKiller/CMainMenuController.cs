using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The main menu's singleton: the gun select screen and the menu's effects.
    /// </summary>
    public class CMainMenuController : CSingleton<CMainMenuController>
    {
        public CGunSelectController gunSelectController = new CGunSelectController();
        public CEffectsManager effectsManager = new CEffectsManager();
    }
}
