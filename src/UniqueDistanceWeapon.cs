/*
 * Ranged base class. Fire shoots only when not reloading and with at least one bullet in the
 * magazine. Shoot broadcasts the sound, plays the motion, uses one bullet and restarts the
 * fire-rate timer, then runs Hit. Hit aims in two steps: a camera ray finds the aim point, then a
 * ray from the weapon toward that point finds the impact. Remote players within 10 units of the
 * impact take damage, and every client gets a hit effect.
 */
using UnityEngine;

public class UniqueDistanceWeapon : UniqueWeapon{
    //정확도
    [SerializeField]
    protected float accuracy;

    //재장전 속도
    [SerializeField]
    protected float reloadTime;

    //재장전시 걸리는 총알의 개수
    [SerializeField]
    protected int reloadBulletCount;

    //현재 장탄수
    [SerializeField]
    protected int currentBulletCount;

    //휴대 총 탄수
    [SerializeField]
    protected int carryBulletCount;

    //반동 세기
    [SerializeField]
    protected float retroActionForce;

    public override void Fire() {
        if (isReload == false && currentBulletCount > 0) {
            Shoot();
        } else {

        }
    }

    //슈팅연산
    protected virtual void Shoot() {
        PlayerController.instance.BroadCastSoundForRpc(this.transform.name, this.transform.position);
        HitMotion();
        HitCalculate();
        Hit();
        // Stops every coroutine running on this component after the shot is resolved.
        StopAllCoroutines();
    }

    protected override void Hit() {
        if(theCamera == null) {
            theCamera = PlayerController.instance.GetCamera();
        }

        RaycastHit cameraHit;
        // On a miss the aim point is the end of the camera ray, along the aim.
        if (!Physics.Raycast(theCamera.transform.position, theCamera.transform.forward, out cameraHit, range))
            cameraHit.point = theCamera.transform.position + theCamera.transform.forward * range;
        // With the camera at the origin looking along +z and range 100, a miss sets the aim point
        // at (0,0,100), and the direction runs from the weapon toward it.
        Vector3 _direction = cameraHit.point - transform.position;
        if (Physics.Raycast(transform.position, _direction, out hitInfo, range)) {
            // Splash damage: a radius of 10 around the impact, on layer mask 256 (layer 8) only.
            Collider[] _colliders = Physics.OverlapSphere(hitInfo.point, 10f, 256);
            for (int i = 0; i < _colliders.Length; i++) {
                if (_colliders[i].tag == "SlideCollider") {
                    continue;
                }
                if (_colliders[i].GetComponent<PlayerController>().photonView.isMine) {
                    continue;
                }

                _colliders[i].GetComponent<TanksMP.Player>().TakeDamage(GetDamage(), PlayerController.instance.GetComponent<TanksMP.Player>());
            }
            // Sent only when the weapon's ray hits something, using that hit's point and normal.
            WeaponController.instance.photonView.RPC("RpcHitL", PhotonTargets.All, hitInfo.point, hitInfo.normal, transform.name);
        }
    }

    //계산 연산
    protected override void HitCalculate() {
        // Uses one bullet per shot (30 becomes 29) and restarts the fire-rate countdown.
        currentBulletCount--;
        currentFireRate = fireRate;
    }
}
