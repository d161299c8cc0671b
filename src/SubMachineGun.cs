using UnityEngine;

public class SubMachineGun : UniqueDistanceWeapon{
    //보이지 않는 화면 정중앙에 쏴 나가는 시점에 양머리 앞부분으로 발사
    Vector3 targetPos;

    private void Start() {
        theCamera = PlayerController.instance.GetCamera();
    }

    private void Update() {
        //연사력을 체크
        FireRateCalc();
    }
    
    //공격 모션
    protected override void HitMotion() {
    }

    //광선 쏘기
    protected override void Hit() {
        // Replaces the inherited hit. It only records the aim point, dealing no damage and sending
        // no effect.
        if (Physics.Raycast(theCamera.transform.position, theCamera.transform.forward, out hitInfo, range)) {
            targetPos = hitInfo.point;
        }
    }
}
