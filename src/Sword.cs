/*
 * Melee weapon that ticks its fire-rate timer each frame and plays the SwordAttack animation.
 */
using UnityEngine;

/// <summary>
/// 칼
/// </summary>
public class Sword : BaseCloseWeapon
{
	void Start ()
    {

	}

	void Update ()
    {
        FireRateCalc();
	}

    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("SwordAttack");
    }
}
