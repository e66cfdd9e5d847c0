/*
 * Runs this boss's ranged attack as a sequence of scheduled timers. UseAttackType picks by
 * distance to the player: within closeAttackRange it calls NormalAttack, and beyond it the mutant
 * locks in place, shields for 2 s, throws a rock at 2.5 s and unlocks at 3.5 s. ThrowRock spawns
 * the stone on throwBone and turns off hit reactions. After 1.3 s, ReleaseStone detaches the
 * stone, launches it at the player and turns hit reactions back on. The stone therefore leaves at
 * about 3.8 s, after the position lock has ended.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Enemy boss.
	/// </summary>
	public class CEnemyMutant : CEnemyBase
	{
		[SerializeField] private Transform throwBone;
		[SerializeField] private GameObject stoneGO;
		[SerializeField] private float heightIncrese;
		[SerializeField] private float stoneForce = 30f;
		[SerializeField, Tooltip("O kolik se jeho attackRange sníží po každém hodu.")]
		private int attackRangeReduction = 3; //0 - nesnižuje se

		protected override void UseAttackType ()
		{
			// attack (throw rock from distance > closeAttackRange?
			if(Vector3.Distance(transform.position, _mainPlayerTransform.position) > closeAttackRange) {
				lockPosition = true;
				Shield(true);
				CTimerExtensionsForMonoBehaviour.Timer(this, () => {
					Shield(false);
				}, 2f, true);

				CTimerExtensionsForMonoBehaviour.Timer(this, ThrowRock, 2.5f, true);

				// change ranges
				attackRange -= attackRangeReduction;
				attackRange = Mathf.Max(closeAttackRange, attackRange);
				CTimerExtensionsForMonoBehaviour.Timer(this, () => {
					lockPosition = false;
				}, 3.5f, true);
			}
			// get close to player and normal attack
			else {
				NormalAttack();
			}
		}

		private void NormalAttack()
		{

			ac.SetAnimatorFloat("Attack_type", -1f, 0.5f);
			ac.SetAnimatorFloat("Attack_special", 0f, 0.5f);
			ac.SetAnimatorBool("Attack", false, 0.1f);
 
        }


		private void Shield(bool pValue)
		{
			if(pValue) {
				ac.SetAnimatorFloat("Attack_type", 0f, 0.5f);
				ac.SetAnimatorFloat("Attack_special", 1f, 0.5f);
			}
			else {
				ac.SetAnimatorBool("Attack", false, 0f);
			}
		}

	    private void ThrowRock()
		{
			ac.SetAnimatorBool("Attack", true, 0f);
			ac.SetAnimatorFloat("Attack_type", 1f, 0.5f);
			ac.SetAnimatorFloat("Attack_special", 0f, 0.5f);
			ac.SetAnimatorBool("Attack", false, 0.1f);

			var go = Instantiate(stoneGO, throwBone); //16v na uvnitř na throwBone kostře

			go.SetActive(true);
			go.transform.parent = throwBone;


			reactsOnHit = false;

			float time = 1.3f;
			// The extra 0.3 s pushes activityStart slightly past the moment the stone is released.
			activityStart = Time.time + time + 0.3f; // Mutant will not attack player during the throw animation
			CTimerExtensionsForMonoBehaviour.Timer(this, () => { ReleaseStone(go); }, time, true);
		}

		private void ReleaseStone(GameObject pStone)
		{
			// Reparenting to the map controller makes the stone stop following the hand bone
			// before physics takes over.
			pStone.transform.parent = CSingleton<CGameController>.Instance.mapController.transform;
			pStone.layer = 10; //CEnemy
			Rigidbody rigidBody = pStone.GetComponent<Rigidbody>();
			rigidBody.isKinematic = false;

			Vector3 dirToPlayer = _mainPlayerTransform.position - transform.position;
			Vector3 dirToPlayerNoHeight = new Vector3(dirToPlayer.x, 0f, dirToPlayer.z).normalized;
			// The stone prefab must have its CMutantStone on its first child, or the damage
			// assignment below fails.
			CMutantStone mutantStone = pStone.transform.GetChild(0).GetComponent<CMutantStone>();
			mutantStone.damage = specialDamage;
			mutantStone.hittable = true;

			reactsOnHit = true;

			float distance = Vector3.Distance(_mainPlayerTransform.position, transform.position);
			float distInPercents = (distance - closeAttackRange)*100 / (standartAttackRange - closeAttackRange);

			dirToPlayerNoHeight += Vector3.up * heightIncrese;
			// The force is the flat unit direction, raised by heightIncrese and scaled by distance
			// and stoneForce. At distance 10 with stoneForce 30 and heightIncrese 0.5, that gives
			// a horizontal force of 300 and a vertical force of 150. ForceMode.Acceleration
			// ignores the rigidbody's mass.
			rigidBody.AddForce(dirToPlayerNoHeight * distance * stoneForce, ForceMode.Acceleration);
			rigidBody.AddTorque(Vector3.left * 100f, ForceMode.Acceleration);

		}
	} //class CEnemyMutant
} //namespace ZombieKiller
