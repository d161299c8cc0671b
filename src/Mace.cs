/*
 * Melee weapon that ticks its fire-rate timer each frame and plays the MaceAttack animation.
 */
using UnityEngine;

/// <summary>
/// 자동 Mace 
/// </summary>
public class Mace : BaseCloseWeapon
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
        PlayerController.instance.AttackAnimation("MaceAttack");
    }
}
