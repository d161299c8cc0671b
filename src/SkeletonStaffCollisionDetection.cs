/*
 * Deals 30 damage to other players entering this trigger, credited to the local player, as long as
 * a SkeletonStaff clone sits under the left equip point.
 */
using UnityEngine;

public class SkeletonStaffCollisionDetection : MonoBehaviour
{
    int damage = 30;
    void OnTriggerEnter(Collider other)
    {
        try{
            // Find yields null if the child is missing, so this throws and the hit is skipped.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("SkeletonStaff(Clone)").gameObject;
            if(other.tag=="Player"){
                // Hits on the locally owned player are ignored.
                if(other.gameObject.GetComponent<PlayerController>().photonView.isMine){
                    return;
                }
                other.gameObject.GetComponent<TanksMP.Player>().TakeDamage(damage,PlayerController.instance.GetComponent<TanksMP.Player>());
            }
        }catch{
            Debug.Log(WeaponManager.instance.transform.name+"는 걸러야지~");
        }
    }
}
