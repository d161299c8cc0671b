/*
 * Dagger swing: it plays its attack animation and, after the shared damage pass, sends every
 * client a hit effect with an upward normal.
 */
using UnityEngine;

public class Dagger : UniqueCloseWeapon {


    protected override void HitMotion() {
        PlayerController.instance.AttackAnimation("DaggerAttack");
    }

    private void Update() {
        FireRateCalc();
    }

    protected override void Hit() {
        base.Hit();
        WeaponController.instance.photonView.RPC("RpcHitL", PhotonTargets.All, transform.position, new Vector3(0f, 1f, 0f), transform.name);
    }
}
