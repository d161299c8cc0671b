/*
 * Melee weapon that ticks its fire-rate timer each frame and plays CudelAttack.
 */
using UnityEngine;

public class Cudel : BaseCloseWeapon
{
    void Start()
    {
    }

    void Update()
    {
        FireRateCalc();
    }

    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("CudelAttack");
    }
}
