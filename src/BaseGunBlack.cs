/*
 * Ranged weapon variant that runs FireRateCalc every frame and plays AttackBaseGun on each landed
 * shot.
 */
using UnityEngine;

public class BaseGunBlack : BaseDistanceWeapon
{
    private void Start()
    {
        theCamera = PlayerController.instance.GetCamera();
    }
    void Update()
    {
        FireRateCalc();
    }
    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("AttackBaseGun");
    }
}
