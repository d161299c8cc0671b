/*
 * Double axe swing: it plays its attack animation and, after the shared damage pass, sends every
 * client a hit effect with an x-axis normal.
 */
using UnityEngine;

public class DoubleAxe : UniqueCloseWeapon {


    protected override void HitMotion() {
        PlayerController.instance.AttackAnimation("DoubleAxeAttack");
    }

    private void Update() {
        FireRateCalc();
    }

    protected override void Hit() {
        base.Hit();
        WeaponController.instance.photonView.RPC("RpcHitL", PhotonTargets.All, transform.position, new Vector3(1f, 0f, 0f), transform.name);
    }
}
