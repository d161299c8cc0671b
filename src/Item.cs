/*
 * Abstract networked item base holding display data, price, type and inventory position.
 * Subclasses supply EquipParts and UnEquipParts, and the two inventory hooks do nothing unless
 * overridden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Item : Photon.PunBehaviour
{
    [SerializeField]
    protected int price;

    protected GameObject player;
    public PlayerController playerController;

    /// <summary>
    /// Starts at -1; InventoryBase.SetSlot and InventoryItemPush set it to the item's position in
    /// the inventory.
    /// </summary>
    public int inventoryIdx = -1;
    public enum ItemType
    {
        Equipment,
        Used,
        Ingrident,
        ETC
    }
    [TextArea]
    public string itemDesc;
    public ItemType itemType;
    public string itemName;
    public string itemTypeString;
    public Sprite itemImage;
    public bool isEquiped;
    public GameObject go_ItemPrefab;
    protected bool isReload;
    public bool itemEquipable;



    public abstract void EquipParts();
    public abstract void UnEquipParts();
    public virtual void IntoInventory(Item item)
    {

    }
    public virtual void ItemDropInventory(Item item)
    {

    }
    public bool GetIsReload()
    {
        return isReload;
    }
    public void SetIsReload(bool _reload)
    {
        isReload = _reload;
    }
    public int GetPrice()
    {
        return price;
    }
}
