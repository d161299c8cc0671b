/*
 * Slot for InventoryUnique. A drop from another UniqueSlot swaps both slots and then the items
 * array. Dragging a filled slot outside the inventory rectangle drops the item over the network,
 * and a click equips it as the left-hand weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UniqueSlot : Slot
{
    protected override void ChangeSlot(int begIdx, int endIdx)
    {
        base.ChangeSlot(begIdx, endIdx);

        // The target's contents are saved first because AddItem overwrites them before they go to
        // the drag source.
        Item _tempItem = item;
        int _tempCnt = itemCnt;

        AddItem(DragSlot.instance.dragSlot.item, DragSlot.instance.dragSlot.itemCnt);

        if (_tempItem != null)
            DragSlot.instance.dragSlot.AddItem(_tempItem, _tempCnt);
        else
            DragSlot.instance.dragSlot.ClearSlot();
        InventoryUnique.instance.InventorySwap(begIdx, endIdx);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (item != null)
        {
            // Unlike selling in BaseSlot, dropping does not depend on the store being open.
            if (CheckBaseInventoryBoundary(eventData)) DropItem();
        }

    }
    private void DropItem()
    {
        Debug.Log(item.name + "을 버렸습니다.");
        item.gameObject.SetActive(true);
        WeaponManager.instance.photonView.RPC("RpcDropUniqueWeapon", PhotonTargets.All, item.name);
        item.isEquiped = false;
        item.UnEquipParts();
        item.ItemDropInventory(item);
    }
    public override void OnDrop(PointerEventData eventData)
    {

        base.OnDrop(eventData);
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (item != null)
        {
            // A reload in progress blocks the click, whereas BaseSlot cancels the reload instead.
            if (WeaponManager.instance.currentWeaponL != null && WeaponManager.instance.currentWeaponL.GetIsReload())
                return;

            if (WeaponManager.instance.currentWeaponL != null && WeaponManager.instance.currentWeaponL.GetcurrentFireRate() > 0)
            {
                return;
            }
            item.GetComponent<UniqueWeapon>().InventoryTouchEquip(item.name);
        }
    }
}
