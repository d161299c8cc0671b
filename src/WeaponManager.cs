using UnityEngine;

/// <summary>
/// What each hand of this player holds. The right hand holds this player's copies of bought
/// weapons, the left hand the unique weapons' own objects.
/// </summary>
public class WeaponManager : Photon.PunBehaviour
{
    public static WeaponManager instance;

    public GameObject go_currentWeaponR, go_currentWeaponL;
    public Weapon currentWeaponR, currentWeaponL;

    [SerializeField]
    private Transform equipPointR;
    [SerializeField]
    private Transform equipPointL;

    void Start()
    {
        if (photonView.isMine)
            instance = this;
    }

    public Transform GetEquipPointR()
    {
        return equipPointR;
    }

    public Transform GetEquipPointL()
    {
        return equipPointL;
    }

    /// <summary>
    /// A bought weapon's copy goes under the right equip point, shown only if none there is shown.
    /// </summary>
    [PunRPC]
    void RpcEquipR(string prefabName)
    {
        bool shown = false;
        foreach (Transform weapon in equipPointR)
            shown = shown || weapon.gameObject.activeSelf;

        Instantiate(ItemInfo.GetItem(prefabName), equipPointR).SetActive(!shown);
    }

    /// <summary>
    /// weapon is the prefab the inventory holds; this player's copy of it is equipped.
    /// </summary>
    public void EquipedR(GameObject weapon, int slotIdx)
    {
        go_currentWeaponR = equipPointR.Find(weapon.name + "(Clone)").gameObject;
        go_currentWeaponR.SetActive(true);
        currentWeaponR = go_currentWeaponR.GetComponent<Weapon>();
        currentWeaponR.inventoryIdx = slotIdx;
        InventoryBase.instance.SetSlotChangeFlag(true);
    }

    public void UnEquipedR()
    {
        go_currentWeaponR = null;
        currentWeaponR = null;
    }

    public void InventoryWeaponChangeR(string weaponName, int inventoryIdx)
    {
        photonView.RPC("RpcInventoryWeaponChangeR", PhotonTargets.All, weaponName, inventoryIdx);
    }

    /// <summary>
    /// Hides the held weapon and equips this player's copy of weaponName on every client.
    /// </summary>
    [PunRPC]
    void RpcInventoryWeaponChangeR(string weaponName, int inventoryIdx)
    {
        foreach (Transform weapon in equipPointR)
            weapon.gameObject.SetActive(false);

        EquipedR(ItemInfo.GetItem(weaponName), inventoryIdx);
    }

    /// <summary>
    /// The seller has destroyed its own copy already.
    /// </summary>
    [PunRPC]
    void RpcDestroyWeaponR(string name)
    {
        if (!photonView.isMine)
            Destroy(equipPointR.Find(name + "(Clone)").gameObject);
    }

    public void EquipedL(GameObject weapon)
    {
        go_currentWeaponL = weapon;
        currentWeaponL = weapon.GetComponent<Weapon>();
    }

    public void UnEquipedL()
    {
        go_currentWeaponL = null;
        currentWeaponL = null;
    }

    /// <summary>
    /// Equips the unique item of that name, which already hangs hidden under the left equip point.
    /// </summary>
    public void InventoryWeaponChangeL(string weaponName)
    {
        string previousName = string.Empty;
        if (currentWeaponL != null)
            previousName = currentWeaponL.gameObject.name;

        photonView.RPC("RpcEquipTouch", PhotonTargets.All, weaponName, previousName);
        equipPointL.Find(weaponName).GetComponent<Item>().EquipParts();
    }

    /// <summary>
    /// Hides the previous left weapon and puts the unique item on the left equip point, shown. A
    /// held item is found under the equip point, a picked-up one in the world.
    /// </summary>
    [PunRPC]
    void RpcEquipTouch(string itemName, string previousName)
    {
        if (previousName != string.Empty)
            equipPointL.Find(previousName).gameObject.SetActive(false);

        Transform item = equipPointL.Find(itemName);
        if (item == null)
            item = GameObject.Find(itemName).transform;

        item.SetParent(equipPointL);
        item.localPosition = Vector3.zero;
        item.localRotation = Quaternion.identity;
        item.gameObject.SetActive(true);
    }

    /// <summary>
    /// The unique item leaves the left equip point and lies shown where the player stands.
    /// </summary>
    [PunRPC]
    void RpcDropUniqueWeapon(string itemName)
    {
        Transform item = equipPointL.Find(itemName);
        item.SetParent(null);
        item.position = transform.position;
        item.gameObject.SetActive(true);
    }
}
