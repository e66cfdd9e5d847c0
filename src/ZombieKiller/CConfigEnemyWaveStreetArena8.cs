/*
 * Builds the street arena map 8 schedule as three waves at startTime, +20 and +40, each of exactly
 * ten units: eight Spider and two PrisonerPro. Every unit passes 0, 1, 0 after its second
 * CUnitData argument. That argument lies between 0 and 12 and never decreases along a wave's list.
 * CalculateRewardsPerZombie is called after all three waves are in waves.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    //--------------------------------------------------------------------------
    /// <summary>
    /// Enemy config for street arean map 8.
    /// </summary>
    public class CConfigEnemyWaveStreetArena8 : CConfigEnemyWaveMultiplayer
    {
        //----------------------------------------------------------------------
        #region INIT

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // The wave times are offsets from this value; 5 would move them to 5, 25 and 45.
            float startTime = 0.0f;

            // First wave: both PrisonerPro sit at 8, in a group of four, followed by three Spider
            // at 12.
            wave = new CWaveData(startTime, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Second wave: the PrisonerPro come at 1 and 2, and the wave ends with four Spider at
            // 12.
            wave = new CWaveData(startTime + 20, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Third wave: one PrisonerPro at 1 and one at 12, where the group of four has three
            // Spider and one PrisonerPro.
            wave = new CWaveData(startTime + 40, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }

        #endregion // INIT
    }
}
