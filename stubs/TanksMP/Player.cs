// A small stand-in for the TanksMP asset's Player class, not the real one.
using UnityEngine;

namespace TanksMP
{
    /// <summary>
    /// Health and death of one avatar.
    /// </summary>
    public class Player : Photon.PunBehaviour
    {
        public int health = 100;

        void Start()
        {
            if (photonView.isMine)
                GameManager.GetInstance().localPlayer = this;
        }

        public PhotonView GetView()
        {
            return photonView;
        }

        /// <summary>
        /// At zero health the player dies: the local victim drops a unique weapon, the local killer
        /// is paid 100 gold, and the avatar is deactivated.
        /// </summary>
        public void TakeDamage(int damage, Player attacker)
        {
            health -= damage;
            if (health > 0)
                return;

            GetComponent<PlayerController>().SetIsDead(true);
            if (photonView.isMine)
                InventoryUnique.instance.DeadDropItem();
            if (attacker.photonView.isMine)
                InventoryBase.instance.GoldIncrease(100);
            gameObject.SetActive(false);
        }
    }
}
