/*
 * Melee base class. Fire restarts the fire-rate timer and runs a timed attack. The attack plays
 * the motion, waits attackDelayA, broadcasts the sound and damages nearby remote players. It then
 * waits out the rest so the whole attack lasts attackDelay. For example, attackDelay 1,
 * attackDelayA 0.3 and attackDelayB 0.2 put the hit at 0.3 s and clear isFire at 1.0 s.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UniqueCloseWeapon : UniqueWeapon {

    //공격속도
    [SerializeField]
    protected float attackDelay;

    //공격 딜레이 A
    [SerializeField]
    protected float attackDelayA;

    //공격 딜레이 B
    [SerializeField]
    protected float attackDelayB;


    public override void Fire() {
        HitCalculate();
        StartCoroutine(AttackCoroutine());
    }

    //Fire시 공격속도 설정
    protected IEnumerator AttackCoroutine() {

        isFire = true;

        HitMotion();
        yield return new WaitForSeconds(attackDelayA);
        PlayerController.instance.BroadCastSoundForRpc(this.transform.name, this.transform.position);
        Hit();
        StartCoroutine(HitCoroutine());
        yield return new WaitForSeconds(attackDelayB);
        // This remaining wait makes the total of the three waits equal attackDelay.
        yield return new WaitForSeconds(attackDelay - attackDelayA - attackDelayB);

        isFire = false;
    }

    //공격 판정
    protected override void Hit() {
        // Sphere of radius 10 around the weapon. Layer mask 256 selects only layer 8.
        Collider[] _colliders = Physics.OverlapSphere(transform.position, 10f, 256);
        for (int i = 0; i < _colliders.Length; i++) {

            if (_colliders[i].tag == "SlideCollider") {
                continue;
            }
            // Every collider that is not skipped must carry PlayerController and TanksMP.Player.
            // Hits on the local player are skipped.
            if (_colliders[i].GetComponent<PlayerController>().photonView.isMine) {
                continue;
            }

            _colliders[i].GetComponent<TanksMP.Player>().TakeDamage(GetDamage(), PlayerController.instance.GetComponent<TanksMP.Player>());
        }
    }

    //공속코루틴
    protected override IEnumerator HitCoroutine() {
        // CheckObject returns false, so this loop runs one frame at a time until isFire is cleared
        // by the attack coroutine or by FireRateCalc.
        while (isFire) {
            if (CheckObject()) {
                isFire = false;
            }
            yield return null;
        }
    }

    //충돌 물체 체크
    protected bool CheckObject() {

        return false;
    }

    //연사력 계산
    protected override void HitCalculate() {
        currentFireRate = fireRate;
    }

}
