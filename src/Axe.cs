/*
 * Melee weapon that ticks its fire-rate timer every frame and plays the AxeAttack animation.
 */
using UnityEngine;

/// <summary>
/// 도끼 무기
/// </summary>
public class Axe : BaseCloseWeapon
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
        PlayerController.instance.AttackAnimation("AxeAttack");
    }
}
