/*
 * Builds the street arena map 7 schedule as three waves at startTime, +20 and +40. The waves mix
 * Spider, PrisonerPro and FootballPlayer units, whose second CUnitData argument runs from 0 to 12
 * and whose remaining arguments are always 0, 1, 0. CalculateRewardsPerZombie is called once,
 * after the last wave is appended.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    //--------------------------------------------------------------------------
    /// <summary>
    /// Enemy config for street arean map 7.
    /// </summary>
    public class CConfigEnemyWaveStreetArena7 : CConfigEnemyWaveMultiplayer
    {
        //----------------------------------------------------------------------
        #region INIT

        protected override void InitMapEnemyWaves()
        {
            CWaveData wave;
            // The wave times are offsets from this value; setting it to 10 would start the waves
            // at 10, 30 and 50.
            float startTime = 0.0f;

            wave = new CWaveData(startTime, EWaveType.None);
            // First wave: 9 units, 5 Spider, 3 PrisonerPro and one FootballPlayer, which falls in
            // the last group at 12.
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Second wave: 8 units, the only wave here with two FootballPlayer entries (both at 8)
            // and just one PrisonerPro.
            wave = new CWaveData(startTime + 20, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            // Third wave: 9 units, 5 Spider, 3 PrisonerPro at 1, 2 and 12, and one FootballPlayer
            // at 8.
            wave = new CWaveData(startTime + 40, EWaveType.None);
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 0, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 1, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 2, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 3, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.FootballPlayer, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 8, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.PrisonerPro, 12, 0, 1, 0));
            wave.AddUnit(new CUnitData(EEnemyType.Spider, 12, 0, 1, 0));
            waves.Add(wave);

            CalculateRewardsPerZombie();
        }

        #endregion // INIT
    }
}
