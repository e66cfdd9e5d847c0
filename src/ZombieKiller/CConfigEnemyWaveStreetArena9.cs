/*
 * Builds the street arena map 9 schedule as three waves at startTime, +20 and +40, made of Spider
 * and PrisonerPro units, with FootballPlayer units in the last wave only. Its first two waves pass
 * non-zero third and fifth CUnitData arguments. The first wave uses 3 (4 for the entries at 8)
 * with 2 as the fifth argument. The second uses 5 (6 at 8) with 1 as the fifth, and the third wave
 * passes 0 for both. CalculateRewardsPerZombie runs after all three waves are added.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    //--------------------------------------------------------------------------
    /// <summary>
    /// Enemy config for street arean map 9.
    /// </summary>
    public class CConfigEnemyWaveStreetArena9 : CConfigEnemyWaveMultiplayer
    {
        //----------------------------------------------------------------------
        #region INIT

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // The wave times are offsets from this value; 10 would start the waves at 10, 30 and
            // 50.
            float startTime = 0.0f;

            wave = new CWaveData(startTime, EWaveType.None);
            // First wave: 11 units, 9 Spider and 2 PrisonerPro, with one PrisonerPro at 8 and one
            // at 12.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 1, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 4, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 4, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 4, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 12, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 3, 1, 2));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 3, 1, 2));
            waves.Add(wave);

            wave = new CWaveData(startTime + 20, EWaveType.None);
            // Second wave: 10 units, 8 Spider and 2 PrisonerPro, following the first wave's timing
            // but with one fewer Spider at 12.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 1, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 6, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 6, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 6, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 12, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 5, 1, 1));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 5, 1, 1));
            waves.Add(wave);

            wave = new CWaveData(startTime + 40, EWaveType.None);
            // Third wave: 10 units, 7 Spider, one PrisonerPro at 1 and FootballPlayer entries at 2
            // and 8.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 0, 1, 0));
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
