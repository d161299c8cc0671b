/*
 * Slot in the base inventory. A drop from another BaseSlot swaps the two slots' contents and then
 * the InventoryBase items array. Releasing a drag outside the inventory rectangle while the store
 * is open sells the item. A click equips the item as the right-hand weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BaseSlot : Slot, IEndDragHandler
{
    protected override void ChangeSlot(int begIdx, int endIdx)
    {
        base.ChangeSlot(begIdx, endIdx);

        // The target's contents are saved first because AddItem below overwrites them; the drag
        // source then receives them, or is cleared when the target was empty.
        Item _tempItem = item;
        int _tempCnt = itemCnt;

        AddItem(DragSlot.instance.dragSlot.item, DragSlot.instance.dragSlot.itemCnt);

        if (_tempItem != null)
            DragSlot.instance.dragSlot.AddItem(_tempItem, _tempCnt);
        else
            DragSlot.instance.dragSlot.ClearSlot();

        InventoryBase.instance.InventorySwap(begIdx, endIdx);
    }
    private void SoldItem()
    {
        // Destroys the local clone named after the item under the right equip point, then sends
        // RpcDestroyWeaponR to all clients.
        Destroy(WeaponManager.instance.GetEquipPointR().Find(item.name + "(Clone)").gameObject);

        WeaponManager.instance.photonView.RPC("RpcDestroyWeaponR", PhotonTargets.All, item.name);
        // Pays half the price, rounded down by integer division: a price of 151 adds 75 gold.
        InventoryBase.instance.SetGold(InventoryBase.instance.GetGold() + item.GetPrice() / 2);
        InventoryBase.instance.gold_Text.text = InventoryBase.instance.GetGold().ToString();
        Debug.Log(item.name + "을 팔았습니다.");
        SoundInfo.PlaySound("Sold");

        item.isEquiped = false;
        item.UnEquipParts();
        item.ItemDropInventory(item);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (item != null && CheckBaseInventoryBoundary(eventData) && Store.instance.IsStoreActivate)
            SoldItem();

    }
    public override void OnDrop(PointerEventData eventData)
    {

        base.OnDrop(eventData);
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (item != null)
        {
            // Clicking the slot of the weapon already held does nothing. A running reload is
            // cancelled, but a fire-rate value above zero still blocks the equip.
            if (WeaponManager.instance.currentWeaponR != null && item.inventoryIdx == WeaponManager.instance.currentWeaponR.inventoryIdx)
                return;
            if (WeaponManager.instance.currentWeaponR != null && WeaponManager.instance.currentWeaponR.GetIsReload())
                WeaponManager.instance.currentWeaponR.GetComponent<BaseDistanceWeapon>().ReloadCancle();

            if (WeaponManager.instance.currentWeaponR != null && WeaponManager.instance.currentWeaponR.GetcurrentFireRate() > 0)
            {
                return;
            }
            item.GetComponent<BaseWeapon>().InventoryTouchEquip(item.name, item.inventoryIdx);
        }
    }
}
