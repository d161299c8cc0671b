/*
 * Deals 30 damage to another player touching this trigger, attributed to the local player, but
 * only while a DragonBlade clone sits under the left equip point.
 */
using UnityEngine;

public class DragonBladeEffectColisionDetection : MonoBehaviour
{
    int damage = 30;
    void OnTriggerEnter(Collider other)
    {
        try{
            // If that child is absent, Find returns null, this line throws and no damage is dealt.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("DragonBlade(Clone)").gameObject;
            if(other.tag=="Player"){
                // Prevents self-damage to the local player.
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
