/*
 * A scriptable singleton holding debug switches, of which allowAnalyticsInEditor is the only one.
 */
using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// Debug switches.
    /// </summary>
    [CAssetPath("CConfigDebug")]
    public class CConfigDebug : CScriptableSingleton<CConfigDebug>
    {
        public bool allowAnalyticsInEditor;
    }
}
