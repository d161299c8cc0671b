using UnityEngine;

public class BaseGunMilitary : BaseDistanceWeapon
{
    /// <summary>
    /// Has no Update of its own, so Weapon's Update runs FireRateCalc for this variant.
    /// </summary>
    private void Start()
    {
        if (PlayerController.instance != null)
            theCamera = PlayerController.instance.GetCamera();
    }

    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("AttackBaseGun");
    }
}
