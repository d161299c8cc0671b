using UnityEngine;

/// <summary>
/// items mirrors the slot grid: items[i] is the item in slot i, and its inventoryIdx should equal
/// i.
/// </summary>
public class Inventory : MonoBehaviour
{
    [SerializeField]
    protected GameObject go_GridSetting;
    [SerializeField]
    public Item[] items;
    private bool SlotChangeFlag;

    public bool GetSlotChangeFloag()
    {
        return SlotChangeFlag;
    }
    public void SetSlotChangeFlag(bool flag)
    {
        SlotChangeFlag = flag;
    }

    public virtual void InventorySwap(int begIdx, int endIdx)
    {

    }
    /// <summary>
    /// Fills the first null entry. When the array is full, nothing is stored and inventoryIdx keeps
    /// its old value.
    /// </summary>
    protected void InventoryItemPush(Item _item)
    {
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] == null)
            {
                items[i] = _item;
                items[i].inventoryIdx = i;
                break;
            }
        }
    }
    /// <summary>
    /// The slot visuals are set before the item enters the items array. A non-equipment item whose
    /// name a slot already holds only raises that slot's count, as SetSlot does, and takes no entry.
    /// </summary>
    public void AcquireItem(Item _item, int _count = 1)
    {
        SetSlot(_item, _count);
        if (_item.itemType != Item.ItemType.Equipment && System.Array.Exists(items, i => i != null && i.itemName == _item.name))
            return;
        InventoryItemPush(_item);
    }
    /// <summary>
    /// Full only when no entry is null, so an empty array also counts as full.
    /// </summary>
    public bool IsInventoryFull()
    {
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] == null)
                return false;
        }
        return true;
    }
    protected virtual void SetSlot(Item _item, int _count = 1)
    {
    }
    public virtual void DropItem(Item _tiem, int _count = 1)
    {

    }
}
