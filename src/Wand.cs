using UnityEngine;

/// <summary>
/// Its hit sends an effect to all clients at the aim point, then moves the local player there.
/// </summary>
public class Wand : UniqueDistanceWeapon{
    //보이지 않는 화면 정중앙에 쏴 나가는 시점에 양머리 앞부분으로 발사
    private Vector3 targetPos;
    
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
        if (theCamera == null) {
            theCamera = PlayerController.instance.GetCamera();
        }
        if (Physics.Raycast(theCamera.transform.position, theCamera.transform.forward, out hitInfo, range)) {
            targetPos = hitInfo.point;
            WeaponController.instance.photonView.RPC("RpcHitL", PhotonTargets.All, targetPos, new Vector3(0f, 1f, 0f), transform.name);
            // When the ray misses, the player stays put.
            PlayerController.instance.transform.position = targetPos;
        }
    }
}
