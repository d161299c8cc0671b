/*
 * Ranged weapon that uses the shared ranged shot, with the staff attack animation and a per-frame
 * fire-rate countdown.
 */
using UnityEngine;

public class SkeletonStaff : UniqueDistanceWeapon {
    private void Start() {

    }

    private void Update() {
        //연사력을 체크
        FireRateCalc();
    }

    //공격 모션
    protected override void HitMotion() {
        PlayerController.instance.AttackAnimation("StaffAttack");
    }
}
