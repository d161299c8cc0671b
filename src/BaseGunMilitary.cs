using UnityEngine;

public class BaseGunMilitary : BaseDistanceWeapon
{
    /// <summary>
    /// Has no Update, so FireRateCalc never runs for this variant.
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
