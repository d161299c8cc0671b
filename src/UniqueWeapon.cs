/*
 * Left-hand handling for unique weapons. It puts items into and drops them from InventoryUnique.
 * It equips by parenting the weapon to WeaponManager's left equip point and registering it with
 * EquipedL. It unequips and places the weapon back in the world. Fire, Hit and the other attack
 * steps are empty defaults that subclasses override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UniqueWeapon : Weapon {

    //인벤토리에 아이템 넣기
    public override void IntoInventory(Item item) {

        // The item is added once, with a count of 1, only if at least one slot is empty. A full
        // inventory adds nothing.
        int length = InventoryUnique.instance.items.Length;
        for (int i = 0; i < length; ++i) {
            if (InventoryUnique.instance.items[i] == null) {
                InventoryUnique.instance.AcquireItem(item, 1);
                break;
            }
        }

    }

    public override void ItemDropInventory(Item item) {
        // Drops the item from InventoryUnique with a count of -1.
        InventoryUnique.instance.DropItem(item, -1);

    }

    //플레이어에게 주기
    public override void EquipParts() {
        InventoryUnique.instance.SetSlotChangeFlag(true);
        gameObject.SetActive(true);
        // The equip point must be fetched before EmptyEquip or ChangeEquip, because both parent
        // the weapon to it.
        playerEquipPoint = WeaponManager.instance.GetEquipPointL();
        


        // With no current left weapon, the weapon is attached directly. Otherwise the current
        // weapon is swapped out first.
        if (WeaponManager.instance.go_currentWeaponL == null) {
            EmptyEquip();
        } else {
            WeaponChangeCheck();
        }
    }

    private void EmptyEquip() {

        //현재 무기의 플레이어 계층 변경 및 위치, 회전값 초기화
        this.gameObject.transform.SetParent(playerEquipPoint.transform);
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localRotation = Quaternion.identity;

        WeaponManager.instance.EquipedL(gameObject);
    }

    //버렸을 때 
    public override void UnEquipParts() {

        // The manager is cleared only when this item is the current left weapon, matched by
        // inventoryIdx.
        if(WeaponManager.instance.currentWeaponL != null && inventoryIdx == WeaponManager.instance.currentWeaponL.inventoryIdx) {
            InventoryUnique.instance.SetSlotChangeFlag(true);
            WeaponManager.instance.UnEquipedL();
        }

        // The weapon is placed in the world whether or not it was the one equipped.
        DropFiled();
    }

    //인벤토리에서 터치해서 장비 변경했을때
    internal void InventoryTouchEquip(string _changeWeaponName) {
        WeaponManager.instance.InventoryWeaponChangeL(_changeWeaponName);
    }

    //버릴 시 현재 위치에 비활성화
    private void DropFiled() {
        this.transform.parent = null;
        // With no parent, localPosition is the world position, so the weapon lands where the left
        // equip point is.
        this.gameObject.transform.localPosition = WeaponManager.instance.GetEquipPointL().transform.position;
        this.gameObject.transform.rotation = Quaternion.identity;
    }

    //무기가 변경됬는지 체크
    protected override void WeaponChangeCheck() {
        // Re-equipping the current weapon does nothing. Otherwise the previous left weapon is
        // hidden before this one is attached.
        if (gameObject != WeaponManager.instance.go_currentWeaponL) {
            WeaponManager.instance.currentWeaponL.gameObject.SetActive(false);
            //이전에 장착했던 아이템이면 활성화 
            //아니면 비활성화 + 장착 상태로 변경
            if (gameObject.GetComponent<Item>().isEquiped == true) {
                gameObject.SetActive(true);
            } else {
                isEquiped = true;
            }
            ChangeEquip();
        }
    }

    private void ChangeEquip() {

        //현재 무기의 플레이어 계층 변경 및 위치, 회전값 초기화
        this.gameObject.transform.SetParent(playerEquipPoint.transform);
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localRotation = Quaternion.identity;

        WeaponManager.instance.EquipedL(gameObject);
    }

    /// <summary>
    /// Empty coroutine that ends at once, for weapons without a hit loop.
    /// </summary>
    protected override IEnumerator HitCoroutine() {
        yield break;
    }

    public override void Fire() {
    }

    protected override void HitMotion() {
    }

    protected override void Hit() {
    }

    protected override void HitCalculate() {
    }
}
