/*
 * Builds the enemy schedule for street arena map 6 as three waves starting at startTime, +20 and
 * +40. Each wave is a list of Spider and PrisonerPro units, added in order of their second
 * CUnitData argument, which runs from 0 to 12. Every unit here passes 0, 1, 0 as its last three
 * arguments. CalculateRewardsPerZombie is called once, after the third wave is appended to waves.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    //--------------------------------------------------------------------------
    /// <summary>
    /// Enemy config for street arean map 6.
    /// </summary>
    public class CConfigEnemyWaveStreetArena6 : CConfigEnemyWaveMultiplayer
    {
        //----------------------------------------------------------------------
        #region INIT

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // All three wave times are offsets from this value, so changing it shifts the whole
            // schedule; 5 would give 5, 25 and 45.
            float startTime = 0.0f;

            wave = new CWaveData(startTime, EWaveType.None);
            // First wave: 11 units, 8 Spider and 3 PrisonerPro, with three entries at 8 and four
            // at 12.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Second wave: 9 units, 6 Spider and 3 PrisonerPro, with three entries each at 8 and
            // 12.
            wave = new CWaveData(startTime + 20, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Third wave: 9 units, all Spider except a single PrisonerPro at second argument 2.
            wave = new CWaveData(startTime + 40, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }

        #endregion // INIT
    }
}
