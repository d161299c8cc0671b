/*
 * Places this effect above its spawn point facing straight down, then deals 40 damage to other
 * players it touches while a Staff clone sits under the left equip point.
 */
using UnityEngine;

public class StaffEffectColisionDetection : MonoBehaviour
{
    int damage = 40;

    void Start(){
        // Raising it 5 units and pointing it at negative Y makes the effect come down onto the
        // spot where it spawned.
        transform.position+=new Vector3(0,5,0);
        transform.forward=new Vector3(0,-1,0);
    }
    void OnTriggerEnter(Collider other)
    {
        try{
            // A missing Staff clone makes this throw, and the catch skips the hit.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("Staff(Clone)").gameObject;
            if(other.tag=="Player"){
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
