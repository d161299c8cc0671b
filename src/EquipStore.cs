/*
 * One store slot. Start fills the slot's price text and sprite from the Item on the same object.
 * OpenDescription opens the store's description panel for that item. TouchEquipStore buys the
 * item's prefab: it checks the gold, then free space in the base inventory, then duplicates, and
 * finally equips the item, stores it and deducts its price.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipStore : MonoBehaviour {

    //아이템 배열
    public Item item;

    //아이템 이미지
    private Image image;

    [SerializeField]
    private Text itemPrice_text;

    // Use this for initialization
    void Start() {
        item = GetComponent<Item>();
        image = GetComponent<Image>();
        itemPrice_text.text = item.GetPrice().ToString();
        image.sprite = item.itemImage;
    }

    public void OpenDescription() {
        // StoreCanvas is found by name with GameObject.Find, which sees only active objects. The
        // panel is then looked up by child name.
        GameObject go_Description = GameObject.Find("StoreCanvas").transform.FindChild("DescriptionImage").gameObject;
        go_Description.SetActive(true);

        //상점 클릭 사운드
        SoundInfo.PlaySound("StoreClick");

        DescriptionImage descriptionImage = go_Description.GetComponent<DescriptionImage>();
        descriptionImage.DescriptionImageSetting(item, image);

        go_Description.SetActive(true);

    }

    public void TouchEquipStore() {
        // Compares the gold with the price of the prefab's Item, not with the slot's own item.
        if (InventoryBase.instance.GetGold() < item.go_ItemPrefab.GetComponent<Item>().GetPrice()) {
            Debug.Log("돈이 없어요");
            return;
        }
        if (InventoryBase.instance.IsInventoryFull() == false) {

            // Scans only up to the first empty slot. A base item whose name matches the prefab
            // blocks the purchase.
            for (int i = 0; i < InventoryBase.instance.GetSlots().Length; i++) {  //인벤토리에 기본 무기를 가지고 있는지 확인
                if (InventoryBase.instance.items[i] == null) {
                    break;
                }
                if (InventoryBase.instance.items[i].name == item.go_ItemPrefab.name) {
                    Debug.Log("중복구매 불가");
                    return;
                }
            }

            // Works on the prefab's Item component directly, equipping it and adding it to the
            // inventory.
            Item newItem = item.go_ItemPrefab.GetComponent<Item>();
            newItem.playerController = PlayerController.instance;
            newItem.EquipParts();
            newItem.IntoInventory(newItem);

            newItem.isEquiped = true;
            // Gold 500 and price 200 leave 300, and the gold text is refreshed to match.
            InventoryBase.instance.SetGold(InventoryBase.instance.GetGold() - newItem.GetPrice());
            InventoryBase.instance.gold_Text.text = InventoryBase.instance.GetGold().ToString();
        }
        else {

            Debug.Log("기본 인벤토리가 꽉찼습니다.");
            return;

        }


    }
}
