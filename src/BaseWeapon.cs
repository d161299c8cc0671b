/*
 * Inventory and equip behavior shared by weapons, routed through the InventoryBase and
 * WeaponManager singletons. Equipping activates the object and, when WeaponManager holds no
 * current weapon, places it in the first free inventory slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseWeapon : Weapon
{
    public override void IntoInventory(Item item)
    {
        // The item is acquired once, as soon as any empty slot exists. A full inventory leaves it
        // out.
        for(int i = 0; i < InventoryBase.instance.items.Length; i++)
        {
            if (InventoryBase.instance.items[i] == null)
            {
                InventoryBase.instance.AcquireItem(item, 1);
                break;
            }
        }
    }
    public override void ItemDropInventory(Item item)
    {
        InventoryBase.instance.DropItem(item);
    }
    public void InventoryTouchEquip(string _changeWeaponName, int _inventoryIndex)
    {
        WeaponManager.instance.InventoryWeaponChangeR(_changeWeaponName, _inventoryIndex);
    }
    public override void EquipParts()
    {
        // The object is activated before the check, whichever branch runs.
        gameObject.SetActive(true);

        if (WeaponManager.instance.go_currentWeaponR == null)
            EmptyEquip();
        else
            WeaponChangeCheck();
    }

    private void EmptyEquip()
    {
        int inventorySize = InventoryBase.instance.items.Length;
        // -99 marks that no slot was free. It is logged and still passed to EquipedR.
        int slotIdx = -99;
        for (int i = 0; i < inventorySize; i++)
        {
            if (InventoryBase.instance.items[i] == null)
            {
                slotIdx = i;
                break;
            }
        }

        if(slotIdx == -99)
        {
            Debug.Log("이상해..");
        }

        WeaponManager.instance.EquipedR(gameObject, slotIdx);
    }

    public override void UnEquipParts()
    {
        if (WeaponManager.instance.currentWeaponR != null)
        {
            // Only the weapon whose inventoryIdx matches the current one unequips. The slot change
            // flag is set before UnEquipedR.
            if (inventoryIdx == WeaponManager.instance.currentWeaponR.inventoryIdx)
            {
                InventoryBase.instance.SetSlotChangeFlag(true);
                WeaponManager.instance.UnEquipedR();
            }
        }
    }

    protected override void WeaponChangeCheck()
    {
        if (gameObject != WeaponManager.instance.go_currentWeaponR)
        {
        }
    }

    void ChangeEquip()
    {
    }

    protected override IEnumerator HitCoroutine()
    {
        yield break;
    }

    public override void Fire()
    {

    }

    protected override void HitMotion()
    {

    }

    protected override void Hit()
    {

    }

    protected override void HitCalculate()
    {
        
    }
}
