/*
 * Deals 30 damage to other players entering this trigger, credited to the local player, and counts
 * only while a Cannon clone sits under the left equip point.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    int damage = 30;
    void OnTriggerEnter(Collider other)
    {
        try{
            // A null result from Find makes this throw, so the catch drops the hit.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("Cannon(Clone)").gameObject;
            if(other.tag=="Player"){
                // The local player's own object takes no damage.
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
