/*
 * Lets the local player pick up a weapon lying in the world into the unique inventory and the left
 * hand. Trigger enter and exit, counted only for the locally owned player, set isPlayerEnter and
 * show or hide the pickup info. Each frame, when the static bTouchEquip flag is true while the
 * player is inside and the item is unequipped, the pickup is attempted. It is refused for a
 * duplicate name or a full inventory. Otherwise the weapon is equipped on all clients and added to
 * the inventory. Pressing E while equipped drops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equip : MonoBehaviour {
    //Equip에 할 수 있는 Touch상태 정적필드 (만약 상태가 true가 되면 다른 Equip의 Touch는 false가 된다.)
    public static bool bTouchEquip = false;

    //아이템 터치 이미지
    private GameObject go_EquipTouchImage;

    //플레이어의 GameObject
    private GameObject player;

    //플레이어의 장비 장착지점 Transform
    private GameObject playerEquipPoint;

    //아이템 필드 참고
    public Item item;

    // 설명
    private Text actionText;

    //아이템 터치 이미지
    private Image equipTouchImage;

    //아이템 충돌체크,  false면 Touch가 false가 됨
    private bool isPlayerEnter = false;

    private Text overLapEquipText;

    private CrossHair crossHair;

    //초기설정
    private void Awake() {

        item = GetComponent<Item>();
        player = GameObject.FindGameObjectWithTag("Player");
        overLapEquipText = GameObject.FindGameObjectWithTag("OverlapEquipText").GetComponent<Text>();
        crossHair = FindObjectOfType<CrossHair>();
    }

    //무기에게 상호작용키를 눌렀을때 쓸 함수를 확인
    private void Update() {
        EquipCheckTouch();
        DropCheck();
    }

    private void OverlapTextClear() {
        overLapEquipText.text = string.Empty;
    }

    //다른 Touch가 False되고 현재 아이템은 Touch를 True해 줌, 상호작용 키를 눌렀을때 무기인벤토리에 장착한다.
    private void EquipCheckTouch() {
        // bTouchEquip is static and so shared by every Equip. Each attempt, accepted or refused,
        // resets it so that only one pickup runs per touch.
        if (bTouchEquip == true && item.isEquiped == false && isPlayerEnter == true) {
            Item[] items = InventoryUnique.instance.items;
            int length = items.Length;
            // Duplicates are matched by GameObject name. On a match the overlap message shows for
            // 1 second and nothing is equipped.
            for (int i = 0; i < length; ++i) {
                if (items[i] != null && items[i].name == item.name) {
                    SoundInfo.PlaySound("OverlapEquip");
                    overLapEquipText.text = "Overlap Equip!";
                    Invoke("OverlapTextClear", 1f);
                    bTouchEquip = false;
                    return;
                }
            }
            // This loop stops at the first empty slot and lets the pickup proceed. With 4 slots
            // all filled, it reaches i == 3 and returns without equipping.
            for (int i = 0; i < length; ++i) {
                if (items[i] != null) {
                    if (i == length - 1) {
                        bTouchEquip = false;
                        return;
                    }
                } else {
                    break;
                }
            }
            SoundInfo.PlaySound("UniqueWeaponEquip");
            EquipItem();
            bTouchEquip = false;
            
        }
    }

    //플레이어의 무기 지정부위 계층 게임오브젝트를 변경,무기가 보이도록 설정
    private void EquipItem() {

        // Activates the first child of the object tagged FireL before the weapon is equipped.
        GameObject fireEnd = GameObject.FindGameObjectWithTag("FireL").transform.GetChild(0).gameObject;
        fireEnd.SetActive(true);

        // Stays an empty string when the left hand is empty, so the RPC always receives both the
        // new name and the previous name.
        string previousName = string.Empty;
        if(WeaponManager.instance.currentWeaponL != null) {
            previousName = WeaponManager.instance.currentWeaponL.gameObject.name;
        }

        WeaponManager.instance.photonView.RPC("RpcEquipTouch", PhotonTargets.All, item.name, previousName);
        // Parenting and registering with the manager happen before the item is put into the
        // inventory and flagged as equipped.
        item.EquipParts();
        IntoInventory();

        item.isEquiped = true;
        bTouchEquip = false;
    }

    private void IntoInventory() {
        Debug.Log(item.itemName + "을 획득 했습니다.");
        item.IntoInventory(item);
    }

    private void DropCheck() {
        // Only an equipped item responds to E. Its parts are unequipped before it leaves the
        // inventory.
        if (Input.GetKeyDown(KeyCode.E) && item.isEquiped == true) {
            item.UnEquipParts();
            ItemDropInventory();
            item.isEquiped = false;
        }
    }
    private void ItemDropInventory() {
        Debug.Log(item.itemName + "을 버렸습니다."); item.ItemDropInventory(item);
    }

    //플레이어의 정보를 가져오며 거리가 멀어지면 Touch:false
    private void OnTriggerEnter(Collider other) {
        if (other.tag != "Player") {
            return;
        }
        // Colliders of remote players are ignored, so only the local player changes this state and
        // sees the UI.
        if (!other.GetComponent<PlayerController>().photonView.isMine) {
            return;
        }

        isPlayerEnter = true;

        if (item.isEquiped == false) {
            ItemInfoAppear();
        }
        // Marked equipable even when already equipped, while the info UI shows only for unequipped
        // items.
        item.itemEquipable = true;
    }

    //플레이어가 멀어졌을시 Touch:false
    private void OnTriggerExit(Collider other) {
        if (other.tag != "Player") {
            return;
        }
        if (!other.GetComponent<PlayerController>().photonView.isMine) {
            return;
        }

        isPlayerEnter = false;
        item.itemEquipable = false;
        ItemInfoDisAppear();
    }

    //아이템 터치 정보 원상 복귀
    private void ItemInfoDisAppear() {

        // Checks the ownership of PlayerController.instance, not of the collider that left.
        if (!PlayerController.instance.photonView.isMine) {
            return;
        }
        // Any exception ends the method silently and skips the steps after it. An example is
        // actionText still being unset because ItemInfoAppear has not run yet.
        try {
            if (go_EquipTouchImage == null) {
                go_EquipTouchImage = GameObject.FindGameObjectWithTag("EquipTouch").transform.GetChild(0).gameObject;
            }
            go_EquipTouchImage.SetActive(false);
            crossHair.CrossHairDisappear(false);
            actionText.text = string.Empty;
            EquipTouch.CanEquip = false;
            
        } catch {
            return;
        }

    }
    //아이템 터치 정보 활성화
    private void ItemInfoAppear() {

        try {
            crossHair.CrossHairDisappear(true);
            // The touch image and the action text are looked up once and then cached.
            if (go_EquipTouchImage == null) {
                go_EquipTouchImage = GameObject.FindGameObjectWithTag("EquipTouch").transform.GetChild(0).gameObject;
            }
            if(actionText == null) {
                actionText = GameObject.Find("actionText").GetComponent<Text>();
            }
         
            go_EquipTouchImage.SetActive(true);
            // Shows the name, the type and a red "(Touch)" hint.
            actionText.text = item.itemName + "\nType : " + item.itemTypeString + "\n \n<color=red> (Touch)</color>";
        } catch {
            return;
        }


    }



}
