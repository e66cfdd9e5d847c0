/*
 * Covers several game config pieces: the static batcher, which makes its listed objects use its
 * own object as batch root and logs an error when it has no list; the coin total that
 * CGameBalancing keeps across new instances; and the weapon value and price formulas.
 */
using SolvoTix;
using UnityEngine;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class ConfigTests : EngineTest
    {
        [Fact]
        public void StaticBatcherCombinesItsObjectsUnderItself()
        {
            GameObject root = new GameObject("Static");
            // The object stays inactive while the objects field is set, so activation is what runs
            // the batcher, with the list already in place.
            root.SetActive(false);
            CStaticBatcher batcher = root.AddComponent<CStaticBatcher>();
            GameObject[] objects = { new GameObject("Wall"), new GameObject("Floor") };
            EngineHost.SetField(batcher, "objects", objects);
            root.SetActive(true);
            Assert.All(objects, o => Assert.Same(root, o.staticBatchRoot));
        }

        [Fact]
        public void StaticBatcherWithoutListLogsErrorWithItsObject()
        {
            new GameObject("Static Empty", typeof(CStaticBatcher));
            Assert.Contains(logs, l => l.type == LogType.Error && l.message.Contains("Static Empty"));
        }

        [Fact]
        public void BalancingKeepsCoinTotalAcrossInstances()
        {
            // Each call uses a new instance, so the total must be held outside any one instance;
            // ShowInfo reports start coins plus 30 - 10 = 20.
            new CGameBalancing().AddCoins(30);
            new CGameBalancing().AddCoins(-10);
            new CGameBalancing().ShowInfo();
            int expected = CScriptableSingleton<CConfigGame>.Instance.GetStartCoins() + 20;
            Assert.Contains(("Complete added coins: " + expected, LogType.Log), logs);
        }

        [Fact]
        public void WeaponFormulasGrowFromLevelOne()
        {
            // Level 1 gives the base value: with base 10 and step 2, level 4 gives 10 + 2 * (4 -
            // 1) = 16. Price works the same way: 100 + 50 * (3 - 1) = 200.
            Assert.Equal(10f, CConfigWeaponFormula.GetValue(10, 2, 1));
            Assert.Equal(16f, CConfigWeaponFormula.GetValue(10, 2, 4));
            Assert.Equal(100, CConfigWeaponFormula.GetValuePrice(100, 1, 50));
            Assert.Equal(200, CConfigWeaponFormula.GetValuePrice(100, 3, 50));
            Assert.Same(CConfigGameBalancing.Instance, CConfigGameBalancing.Instance);
        }
    }
}
