using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Enemy boss.
	/// </summary>
	public class CEnemyButcher : CEnemyBase
	{
        protected override void UseAttackType()
        {
            // Integer Random.Range excludes the upper bound, so Attack_type is only 0 or 1.
            ac.SetAnimatorFloat("Attack_type", Random.Range(0, 2), 0.0f);
        }

        protected override void InitAction()
        {

        }

    } //class CEnemyButcher
} //namespace ZombieKiller
