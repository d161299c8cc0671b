/*
 * On a trigger hit, deals 30 damage to another player on behalf of the local player, but only
 * while a Dagger clone sits under the left equip point.
 */
using UnityEngine;

public class DaggerEffectCollisionDetection : MonoBehaviour
{
    int damage = 30;
    // Start is called before the first frame update
    void Start()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        try{
            // Find returns null when there is no such child, so reading gameObject throws and the
            // catch below skips the hit.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("Dagger(Clone)").gameObject;
            if(other.tag=="Player"){
                // The locally owned player is skipped, so the wielder never damages itself.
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
