/*
 * Inventory for unique weapons, the left-hand counterpart of InventoryBase. It fills and empties
 * UniqueSlot entries and swaps items while keeping currentWeaponL.inventoryIdx on the held weapon.
 * After a swap raises the change flag, Update redraws the slot highlight. DeadDropItem removes one
 * random stored weapon through the same unequip and drop calls UniqueSlot uses when an item is
 * dragged out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryUnique : Inventory
{
    public static InventoryUnique instance;
    private UniqueSlot[] slots;
    int slotLength;
    // Start is called before the first frame update
    void Start()
    {
        slots = go_GridSetting.GetComponentsInChildren<UniqueSlot>();
        // Every instance that starts overwrites the static reference, unlike InventoryBase, where
        // the first one keeps it.
        instance = this;
        slotLength = slots.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if(GetSlotChangeFloag())
            CurSlotSetting();
    }
    public void DeadDropItem()
    {
        int itemLength = items.Length;
        List<int> occupiedIndices = new List<int>();
        // Collects the indices of occupied entries so the random pick below lands only on a stored
        // item.
        for (int i = 0; i < itemLength; ++i)
        {
            if(items[i] != null)
            {
                occupiedIndices.Add(i);
            }
        }
        
        if (occupiedIndices.Count == 0)
        {
            return;
        }
        // With one item left, this drop empties the inventory, so the first child of the object
        // tagged FireL is hidden.
        if(occupiedIndices.Count == 1)
        {
            GameObject.FindGameObjectWithTag("FireL").transform.GetChild(0).gameObject.SetActive(false);
        }

        // Random.Range with integers excludes the upper bound: with 3 occupied entries it returns
        // 0, 1 or 2.
        int randomPos = Random.Range(0, occupiedIndices.Count);
        int pos = occupiedIndices[randomPos];
        Item curItem = items[pos];

        // The item object is activated before the drop RPC and the unequip calls. Only one item is
        // dropped per call.
        curItem.gameObject.SetActive(true);

        WeaponManager.instance.photonView.RPC("RpcDropUniqueWeapon", PhotonTargets.All, curItem.name);
        curItem.isEquiped = false;
        curItem.UnEquipParts();
        curItem.ItemDropInventory(curItem);
    }
    private void CurSlotSetting()
    {
        for (int i = 0; i < slotLength; ++i)
            slots[i].GetComponent<Image>().sprite = slots[i].SlotImage;

        // Highlights currentWeaponL's slot with slot 0's ActivateSlotImage after resetting every
        // slot. That inventoryIdx must be a valid slot index.
        if (WeaponManager.instance.currentWeaponL != null)
            slots[WeaponManager.instance.currentWeaponL.inventoryIdx].GetComponent<Image>().sprite = slots[0].ActivateSlotImage;

        SetSlotChangeFlag(false);
    }
    public UniqueSlot[] GetSlots()
    {
        return slots;
    }
    /// <summary>
    /// Same index bookkeeping as InventoryBase.InventorySwap, but for currentWeaponL. Needs
    /// items[begIdx] to be non-null; with no weapon held only the swap runs.
    /// </summary>
    public override void InventorySwap(int begIdx, int endIdx)
    {
        if (WeaponManager.instance.currentWeaponL == null) { }
        else if (items[endIdx] != null)
        {
            if (items[begIdx].inventoryIdx == WeaponManager.instance.currentWeaponL.inventoryIdx)
            {
                items[endIdx].inventoryIdx = WeaponManager.instance.currentWeaponL.inventoryIdx;
                WeaponManager.instance.currentWeaponL.inventoryIdx = endIdx;
            }
            else if (items[endIdx].inventoryIdx == WeaponManager.instance.currentWeaponL.inventoryIdx)
            {
                items[begIdx].inventoryIdx = WeaponManager.instance.currentWeaponL.inventoryIdx;
                WeaponManager.instance.currentWeaponL.inventoryIdx = begIdx;
            }

        }
        else
        {
            if (items[begIdx].inventoryIdx == WeaponManager.instance.currentWeaponL.inventoryIdx)
            {
                WeaponManager.instance.currentWeaponL.inventoryIdx = endIdx;
            }
        }


        Item _tempItem= items[begIdx];
        items[begIdx] = items[endIdx];
        if (items[begIdx] != null)
            items[begIdx].inventoryIdx = begIdx;


        items[endIdx] = _tempItem;
        if (items[endIdx] != null)
            items[endIdx].inventoryIdx = endIdx;

        SetSlotChangeFlag(true);
    }
    protected override void SetSlot(Item _item, int _count = 1)
    {
        // Non-equipment items stack onto the first slot whose item's itemName matches the new
        // item's name.
        if (_item.itemType != Item.ItemType.Equipment)
        {
            for (int i = 0; i < slots.Length; ++i)
            {
                if (slots[i].item != null)
                {
                    if (slots[i].item.itemName == _item.name)
                    {
                        slots[i].SetSlotCount(_count);
                        return;
                    }
                }
            }
        }

        // Unlike InventoryBase.SetSlot, this path does not set _item.inventoryIdx. In AcquireItem,
        // InventoryItemPush assigns it from the first null entry of items.
        for (int i = 0; i < slots.Length; ++i)
        {
            if (slots[i].item == null)
            {
                slots[i].AddItem(_item, _count);
                return;
            }
        }
    }
    public override void DropItem(Item _item, int _count = -1)
    {
        if (_item.itemType != Item.ItemType.Equipment)
        {
            for (int i = 0; i < slots.Length; ++i)
            {
                if (slots[i].item != null)
                {
                    if (slots[i].item.itemName == _item.name)
                    {
                        slots[i].SetSlotCount(_count);
                        return;
                    }
                }
            }
        }
        for (int i = 0; i < slots.Length; ++i)
        {
            if (slots[i].item != null)
            {
                // Equipment is matched by name alone, so the first slot holding a weapon of that
                // name is emptied along with items[i].
                if (slots[i].item.name == _item.name)
                {
                    slots[i].SetSlotCount(_count);

                    items[i] = null;
                    return;
                }

            }
        }
        // Reached only when no slot matched, since every match returns early.
        SetSlotChangeFlag(true);
    }
}
