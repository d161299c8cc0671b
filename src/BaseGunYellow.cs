/*
 * Ranged weapon variant that takes the camera only when PlayerController.instance exists, and runs
 * FireRateCalc each frame.
 */
using UnityEngine;

public class BaseGunYellow : BaseDistanceWeapon
{
    private void Start()
    {
        if(PlayerController.instance != null)
            theCamera = PlayerController.instance.GetCamera();
    }
    void Update()
    {
        FireRateCalc();
    }
    /// <summary>
    /// Plays the shared gun attack animation on each landed shot.
    /// </summary>
    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("AttackBaseGun");
    }
}
