/*
 * Ranged weapon variant that takes the player camera only if a PlayerController instance exists,
 * and ticks FireRateCalc every frame.
 */
using UnityEngine;

public class BaseGunBlue : BaseDistanceWeapon
{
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
    /// Plays the shared gun attack animation for each landed shot.
    /// </summary>
    protected override void HitMotion()
    {
        PlayerController.instance.AttackAnimation("AttackBaseGun");
    }
}
