/*
 * Grows its sphere trigger every frame and deals 40 damage to other players it touches, provided a
 * DoubleAxe clone sits under the left equip point.
 */
using UnityEngine;

public class DoubleAxeCollisionDetection : MonoBehaviour
{
    SphereCollider sphere;
    int damage = 40;
    // Start is called before the first frame update
    void Start()
    {
        sphere=GetComponent<SphereCollider>();
    }
    void Update(){
        // The radius grows by 0.1 per frame, not per second; from radius 1 it takes about 90
        // frames to pass 10, so how long the growth lasts depends on frame rate.
        if(sphere.radius>10){
            return;
        }
        sphere.radius+=0.1f;
    }
    void OnTriggerEnter(Collider other)
    {
        try{
            // A missing clone makes Find return null, so this throws and the catch skips the hit.
            GameObject tempObject = WeaponManager.instance.GetEquipPointL().Find("DoubleAxe(Clone)").gameObject;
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
