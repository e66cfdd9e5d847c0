/*
 * Scripts the priest boss's intro, its attack choice and its death. BringToLifeAction starts the
 * survivors' shooting effect and delays activity by 15 s. It then sets RoofAction at 2 s and
 * toggles Attack at 3 and 4 s. animation_RoofActionEnd schedules the head-biting scene, and
 * BiteHeadOff sprays ten pooled blood effects. UseAttackType always returns type 2 on the first
 * attack. After that, GetAttackType forces type 2 at least once per attackChoiceNumber picks. On
 * death the priest stops the shooting effect and the fight music and slides away from the player.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using SolvoTix;

namespace ZombieKiller
{
	public class CEnemyPriest : CEnemyBase
	{
		[SerializeField, Tooltip("Povinne! - Survivors group shooting at boss .")]
		private CGroupShootingEffect battleGroupShooting;

		private bool roofDown = false;

		/// <summary>
		/// Counts down the picks left before type 2 is forced. BringToLifeAction sets it and
		/// GetAttackType resets it.
		/// </summary>
		private int attackChoiceProbabilty;
		[SerializeField, Tooltip("Jednou za x útoků musí zvolit útok na hráče.")]
		private int attackChoiceNumber = 4;


		[SerializeField, Tooltip("Oběť, které priest ukousne hlavu.")]
		private GameObject man;
		[SerializeField]
		private GameObject manHead;

		private bool firstAttack = true;

		protected override void UseAttackType()
		{
			var type = firstAttack ? 2 : GetAttackType();
			firstAttack = false;

			switch(type)
			{
				case 0: ac.SetAnimatorFloat("Attack_type", -1f, 0.5f); ac.SetAnimatorFloat("Attack_special", 0f, 0.5f); break;
				case 1:	ac.SetAnimatorFloat("Attack_type", 1f, 0.5f);ac.SetAnimatorFloat("Attack_special", 0f, 0.5f); break;
				case 2: ac.SetAnimatorFloat("Attack_type", 0f, 0.5f);ac.SetAnimatorFloat("Attack_special", 1f, 0.5f); break;

			}
		}

		private int GetAttackType()
		{
			// The integer Random.Range excludes its upper bound. With a count of 4 the chances of
			// type 2 are 1/4, 1/3, 1/2 and then 1, because Range(0, 1) always returns 0.
			int prob = Random.Range(0, attackChoiceProbabilty);

			if (prob == 0) {
				attackChoiceProbabilty = attackChoiceNumber;
				return 2;
			}

			attackChoiceProbabilty--;
			// Without a forced pick, types 0 and 1 are equally likely.
			return Random.Range(0, 2);
		}

	    protected override void BringToLifeAction()
	    {
			attackChoiceProbabilty = attackChoiceNumber;

			//activity is counted from activeness
		    activityStart = Time.time + 15;

		    CAssert.IsAssigned(battleGroupShooting);
		    battleGroupShooting.PlayShootingEffect();

		    // The state is turned back on 2 s after animation_RoofActionEnd runs.
		    mc.ChangeState(false);

			int time = 2;


			CTimerExtensionsForMonoBehaviour.Timer(this, () => {
			    CSingleton<CGameController>.Instance.mapController.interactableObject.SetBool("RoofAction", true);
		    }, time);

			CTimerExtensionsForMonoBehaviour.Timer(this, () => {
				ac.SetAnimatorBool("Attack", true, 0f);
			}, time + 1);

			CTimerExtensionsForMonoBehaviour.Timer(this, () => {
            ac.SetAnimatorBool("Attack", false, 0f);
        }, time + 2);
        }

		public void animation_RoofActionEnd()
		{
			CTimerExtensionsForMonoBehaviour.Timer(this, () => {
				mc.ChangeState(true);
			}, 2);

			float time = 2;

			CTimerExtensionsForMonoBehaviour.Timer(this, () => { ac.SetAnimatorBool("Attack", true, 0f); }, time);
			// These three run at the same delay, so the Attack flag, Attack_special and
			// Attack_type change together.
			CTimerExtensionsForMonoBehaviour.Timer(this, () => { ac.SetAnimatorFloat("Attack_special", -1f, 0.5f); }, time);
			CTimerExtensionsForMonoBehaviour.Timer(this, () => { ac.SetAnimatorFloat("Attack_type", 0f, 0.5f); }, time);

			CTimerExtensionsForMonoBehaviour.Timer(this, () => { man.SetActive(true); }, time + 1);
			CTimerExtensionsForMonoBehaviour.Timer(this, BiteHeadOff, time + 4);

			// This runs at 2 s, so activity resumes 14 s after the call.
			CTimerExtensionsForMonoBehaviour.Timer(this, () => { activityStart = Time.time + 12; }, time);
		}

		private void BiteHeadOff()
		{
			CTimerExtensionsForMonoBehaviour.Timer(this, () => { man.SetActive(false); }, 1);
			manHead.SetActive(false);

			// Ten effects are spaced i/20 apart, so they start at 0, 0.05 and so on up to 0.45 s.
			int count = 10;
			for(int i = 0; i < count; i++) {
				CTimerExtensionsForMonoBehaviour.Timer(this, PlayBloodEffect, (float)i / (count*2));
			}
		}

		private void PlayBloodEffect()
		{
			var go = CSingleton<CGameController>.Instance.poolControllerGame.Blood.Get<CBloodPoolId>((int)CBloodPoolId.eType.BloodHuman).gameObject;

			float rndF = Random.Range(0f, 1f);
			// Adding Vector3.up gives Euler angles (r, 1+r, r) in degrees, which is only a slight
			// random tilt.
			go.transform.rotation = Quaternion.Euler(Vector3.up + new Vector3(rndF, rndF, rndF));
			go.transform.position = man.transform.position;
			// Each blood object goes back to its pool after 2 s.
			CSingleton<CGameController>.Instance.poolControllerGame.ReturnToPoolInTime(CSingleton<CGameController>.Instance.poolControllerGame.Blood, go, 2);
			go.SetActive(true);
		}

		public void animation_IntroActionEnd()
		{
			ac.SetAnimatorBool("Attack", false, 0f);
			activityStart = Time.time + 4;

			CTimerExtensionsForMonoBehaviour.Timer(this, Attack, 3f);
		}

	    protected override void AfterDeathAction()
	    {
		    battleGroupShooting.StopShootingEffect();
		    CSingleton<CZombieKiller>.Instance.soundManager.LeaveFightMusicWithTween();

		    mc.navMeshAgent.enabled = false;
		    ac.SetAnimatorBool("Dead", true, 0f);

		    MoveFromPlayer();
	    }

		private void MoveFromPlayer()
		{
			// The vector points from the player to the priest, so the move below takes the body 6
			// units away from the player over 2 s.
			var dirToPlayer = transform.position - _mainPlayerTransform.position;

			LeanTween.move(gameObject, gameObject.transform.position + dirToPlayer.normalized * 6f, 2);
		}
	}
}
