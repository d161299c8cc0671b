/*
 * Ranged weapon variant that takes the camera only when PlayerController.instance is set, and runs
 * FireRateCalc every frame.
 */
using UnityEngine;

public class BaseGunPink : BaseDistanceWeapon
{
    private Vector3 targetPos;
    private void Start()
    {
        if (PlayerController.instance != null)
            theCamera = PlayerController.instance.GetCamera();
    }
    void Update()
    {
        FireRateCalc();
    }
    /// <summary>
    /// Called from Hit once a shot lands, before ammo is spent.
    /// </summary>
    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("AttackBaseGun");
    }
}
