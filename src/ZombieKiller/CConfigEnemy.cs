/*
 * Defines small enemy wave setups for testing, for a tutorial and for a custom editor list. Each
 * one overrides InitMapEnemyWaves to build CWaveData objects, fill them with CUnitData entries
 * through AddUnit, append them to the inherited waves list and then call
 * CalculateRewardsPerZombie. Most build a single wave at time 0; the Ales setup loops to build
 * fifty.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller {
	/// <summary>
	/// Enemy test config.
	/// </summary>
	public class CConfigEnemyTestAdam : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT

		protected override void InitMapEnemyWaves ()
		{
			CWaveData wave = new CWaveData(0f, EWaveType.None);

			int max1     = 1;

			// The two Doctor entries differ only in the third argument, 1 then 2, and max1 goes in
			// as the fourth argument here.
			wave.AddUnit (new CUnitData(EEnemyType.Doctor, 0, 1, max1, 1));
			wave.AddUnit (new CUnitData(EEnemyType.Doctor, 0, 2, max1, 1));
			waves.Add (wave);

			CalculateRewardsPerZombie ();
		}
		#endregion
	}

	/// <summary>
	/// Enemy test config.
	/// </summary>
	public class CConfigEnemyTestAles : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT

		protected override void InitMapEnemyWaves ()
		{
			CWaveData wave;
			float startTime = 3f;

			int max1     = 6;
			
			int number = 50;
			for (int i = 0; i < number; i++) {
				// Wave i starts at startTime + i, so the fifty waves start one second apart, from
				// 3 to 52.
				wave = new CWaveData (startTime + i, EWaveType.None);
				// The second argument grows by 4.6 per wave (i * 2.3 * 2), giving 46 for i = 10
				// and 225.4 for i = 49. Here max1 fills the third argument rather than the fourth.
				wave.AddUnit (new CUnitData(EEnemyType.Burned, i * 2.3f * 2, max1, 1, 0));
				waves.Add (wave);
			}
			// This is called once, after the loop, when all fifty waves are already in waves.
			CalculateRewardsPerZombie ();
		}
		#endregion
	}

	public class CConfigEnemyTest : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT

		protected override void InitMapEnemyWaves ()
		{
			CWaveData wave = new CWaveData(0f, EWaveType.None);

			int max     = 1;
			int layout = 5;
			// The layout value fills the third argument and max fills the fourth.
			wave.AddUnit (new CUnitData(EEnemyType.Soldier, 0, layout, max, 0));
			waves.Add (wave);

			CalculateRewardsPerZombie ();
		}
		#endregion
	}


	/// <summary>
	/// Enemy Custom editor test config.
	/// </summary>
	public class CConfigEnemyWaveTestCustom : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT
		protected override void InitMapEnemyWaves()
		{
			CWaveData wave = new CWaveData(0f, EWaveType.None);

			// Copies every unit from the CConfigEnemyWaveCustom singleton into one wave at time 0.
			// If that list is empty, the wave is still added with no units.
			foreach (var unit in CScriptableSingleton<CConfigEnemyWaveCustom>.Instance.units) {
				wave.AddUnit(unit);
			}
				
			waves.Add(wave);

			CalculateRewardsPerZombie();
		}
		#endregion
	}

	/// <summary>
	/// Enemy test for tutorial.
	/// </summary>
	public class CConfigEnemyWaveTutorial : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT

		protected override void InitMapEnemyWaves()
		{
			CWaveData wave;
			float startTime = 0f;

			wave = new CWaveData(startTime, EWaveType.None);
			// Nine Burned units in three groups at second arguments 0, 8 and 16, each group using
			// third arguments 1, 2 and 3.
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 0, 1, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 0, 2, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 0, 3, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 8, 1, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 8, 2, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 8, 3, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 16, 1, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 16, 2, 1, 0));
			wave.AddUnit(new CUnitData(EEnemyType.Burned, 16, 3, 1, 0));
			waves.Add(wave);					

			CalculateRewardsPerZombie();
		}

		#endregion
	}

	/// <summary>
	/// Enemy test config.
	/// </summary>
	public class CConfigEnemyTestJan : CConfigEnemyWave
	{
		//-----------------------------------------------------------------------
		#region INIT

		protected override void InitMapEnemyWaves ()
		{
			CWaveData wave;
			float startTime = 0f;
			
			wave = new CWaveData (startTime + 0, EWaveType.None);

			int multiHp, layoutCount;
			multiHp = 2;
			layoutCount = 5;
			// A single BossBigRat, with layoutCount in the third argument and multiHp in the
			// fourth.
			wave.AddUnit (new CUnitData(EEnemyType.BossBigRat, 0, layoutCount, multiHp, 0));
			waves.Add (wave);

			CalculateRewardsPerZombie ();
		}
		#endregion
	}

}
