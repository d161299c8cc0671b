/*
 * Melee weapon that ticks its fire-rate timer each frame and plays the HammerAttack animation.
 */
using UnityEngine;

/// <summary>
/// 망치 
/// </summary>
public class Hammer : BaseCloseWeapon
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
        PlayerController.instance.AttackAnimation("HammerAttack");
    }
}
