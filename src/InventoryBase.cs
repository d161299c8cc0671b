/*
 * Base inventory that keeps the gold count and its on-screen text, fills and empties BaseSlot
 * entries, and keeps the items array and the held right weapon's inventoryIdx in step when slots
 * are swapped. InventorySwap raises the change flag, and the next Update redraws the slot
 * backgrounds once, highlighting the held weapon's slot. Slot i and items[i] are treated as the
 * same position throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryBase : Inventory
{
    int slotLength;
    private int gold = 500;
    public Text gold_Text;
    public static InventoryBase instance;

    private BaseSlot[] slots;

    // Start is called before the first frame update
    void Start()
    {
        gold_Text = GameObject.FindGameObjectWithTag("Gold").GetComponent<Text>();
        gold_Text.text = gold.ToString();

        slots = go_GridSetting.GetComponentsInChildren<BaseSlot>();

        // The first instance to start keeps the static reference; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
        slotLength = slots.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetSlotChangeFloag())
            CurSlotSetting();
    }
    private void CurSlotSetting()
    {
        // Every slot is reset before the highlight, so the previously highlighted slot loses it.
        // currentWeaponR.inventoryIdx must be a valid slot index here.
        for (int i = 0; i < slotLength; ++i)
            slots[i].GetComponent<Image>().sprite = slots[i].SlotImage;

        if (WeaponManager.instance.currentWeaponR != null)
            slots[WeaponManager.instance.currentWeaponR.inventoryIdx].GetComponent<Image>().sprite = slots[0].ActivateSlotImage;

        SetSlotChangeFlag(false);
    }
    public BaseSlot[] GetSlots()
    {
        return slots;
    }
    public int GetGold()
    {
        return gold;
    }
    public void SetGold(int _gold)
    {
        gold = _gold;
        gold_Text.text = gold.ToString();
    }
    public void GoldIncrease(int _gold)
    {
        // An amount of exactly 1 adds gold silently; any other amount plays the kill sound and the
        // text animation.
        if (_gold != 1)
        {
            SoundInfo.PlaySound("Kill");
            gold_Text.GetComponent<Animator>().Play("Animation");
        }
        gold += _gold;
        gold_Text.text = gold.ToString();
    }
    public void GoldDecrease(int _gold)
    {
        gold_Text.GetComponent<Animator>().Play("Animation");
        gold -= _gold;
        gold_Text.text = gold.ToString();
    }
    /// <summary>
    /// Before the array swap, keeps currentWeaponR.inventoryIdx on the equipped weapon's new slot.
    /// For example, equipped at 2 and dragged to 5 gives 5. Needs items[begIdx] to be non-null;
    /// with no weapon held only the swap runs.
    /// </summary>
    public override void InventorySwap(int begIdx, int endIdx)
    {
        if (WeaponManager.instance.currentWeaponR == null) { }
        else if (items[endIdx] != null)
        {
            if (items[begIdx].inventoryIdx == WeaponManager.instance.currentWeaponR.inventoryIdx)
            {
                items[endIdx].inventoryIdx = WeaponManager.instance.currentWeaponR.inventoryIdx;
                WeaponManager.instance.currentWeaponR.inventoryIdx = endIdx;
            }
            else if (items[endIdx].inventoryIdx == WeaponManager.instance.currentWeaponR.inventoryIdx)
            {
                items[begIdx].inventoryIdx = WeaponManager.instance.currentWeaponR.inventoryIdx;
                WeaponManager.instance.currentWeaponR.inventoryIdx = begIdx;
            }
        }
        else
        {
            if (items[begIdx].inventoryIdx == WeaponManager.instance.currentWeaponR.inventoryIdx)
            {
                WeaponManager.instance.currentWeaponR.inventoryIdx = endIdx;
            }
        }


        // After the swap, each moved item's inventoryIdx is rewritten to its new array position,
        // overriding the bookkeeping above for those items.
        Item _tempItem = items[begIdx];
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
        // Non-equipment items stack: the first slot whose item's itemName matches the new item's
        // name gains _count, and no new slot is taken.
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

        // Otherwise the item takes the first empty slot and gets that index as its inventoryIdx.
        // With every slot full, nothing changes.
        for (int i = 0; i < slots.Length; ++i)
        {
            if (slots[i].item == null)
            {
                _item.inventoryIdx = i;
                slots[i].AddItem(_item, _count);
                return;
            }
        }
    }
    /// <summary>
    /// _count is added to the slot count, so the default -1 removes one. A count reaching 0 clears
    /// the slot through SetSlotCount.
    /// </summary>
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
                // Equipment matches by name and inventoryIdx together, so two copies of one weapon
                // are told apart. Only then is items[i] emptied.
                if (slots[i].item.name == _item.name && slots[i].item.inventoryIdx == _item.inventoryIdx)
                {
                    slots[i].SetSlotCount(_count);
                    items[i] = null;
                    return;
                }
            }
        }


    }
}
