using UnityEngine;

/// <summary>
/// Uses the inherited ranged hit. Only the animation differs, and Update ticks the cooldown.
/// </summary>
public class FlameThrower : UniqueDistanceWeapon{
    //보이지 않는 화면 정중앙에 쏴 나가는 시점에 양머리 앞부분으로 발사
    Vector3 targetPos;

    private void Start() {
    }

    private void Update() {
        //연사력을 체크
        FireRateCalc();
    }

    //공격 모션
    protected override void HitMotion() {
        PlayerController.instance.AttackAnimation("AttackSubMachineGun");
    }
}
