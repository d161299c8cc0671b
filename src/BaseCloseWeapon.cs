/*
 * Melee weapon base. Fire restarts the fire-rate timer, lets the subclass's HitMotion play its
 * attack animation, then checks for hits attackDelay seconds later. The check gathers colliders on
 * layer 8 within range and skips the local player's own. Each other target whose flattened
 * direction from the local player falls within the view cone takes damage, and a hit RPC is sent
 * to all clients.
 */
using UnityEngine;
using TanksMP;

/// <summary>
/// 근거리 무기 
/// </summary>
public class BaseCloseWeapon : BaseWeapon 
{
    [SerializeField] protected LayerMask targetMask; // 충돌 검사를 수행할 타깃 레이어마스크
    [SerializeField] protected float attackDelay;  // 공격 딜레이 
    [SerializeField] protected float viewAngle;   // 시야각 

    /// <summary>
    /// 레이어마스크 검사를 수행합니다.
    /// </summary>
    public override void Fire()
    {
        HitCalculate();
        HitMotion();

        // Invoke is called by name, so hits are checked attackDelay seconds after the swing
        // starts; renaming HitInfoCheck would stop the call without any compile error.
        Invoke("HitInfoCheck", attackDelay);
    }

    private void HitInfoCheck()
    {
        Collider[] targets = Physics.OverlapSphere(transform.position, range, (1 << 8));

        for (int i = 0; i < targets.Length; i++)
        {
            // 원형 콜라이더 내에서 내 앞에 대상이 있는지 판단여부 

            if (targets[i].GetComponent<PlayerController>().photonView.isMine)
            {
                continue;
            }

            Vector3 _targetPos = new Vector3( PlayerController.instance.transform.position.x, 0f, PlayerController.instance.transform.position.z);
            Vector3 _targetDir = new Vector3( targets[i].transform.position.x, 0f, targets[i].transform.position.z);

            Vector3 direction = (_targetDir - _targetPos).normalized;

            float angle = Vector3.Angle(direction, PlayerController.instance.transform.forward);

            // The cone spans half the view angle on each side of forward: with viewAngle 90,
            // targets up to 45 degrees off-centre are hit.
            if (angle < viewAngle * 0.5f)
            {
                targets[i].GetComponent<TanksMP.Player>().TakeDamage(GetDamage(), PlayerController.instance.GetComponent<TanksMP.Player>());

                WeaponController.instance.photonView.RPC("RpcHitR", PhotonTargets.All, targets[i].transform.position, targets[i].transform.forward, transform.name);
            }
        }
    }

    protected override void HitCalculate()
    {
        currentFireRate = fireRate;
    }

    //MARK: get set

    public float GetAttackDelay() { return attackDelay; }
    public float GetViewAngle() { return viewAngle; }
}
