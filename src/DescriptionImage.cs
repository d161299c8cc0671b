using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 옷/디스크립션 판넬의 데이터를 세팅해줍니다.
/// </summary>
public class DescriptionImage : MonoBehaviour
{
    // 필요한 컴퍼넌트...
    Item item; // 아이템 정보

    [SerializeField] Image image;
    [SerializeField] Text itemDesc;

    Text overLapEquipText;

    void Awake()
    {
        // An active object tagged OverlapEquipText with a Text must exist at Awake.
        overLapEquipText = GameObject.FindGameObjectWithTag("OverlapEquipText").GetComponent<Text>();
    }

    void OverlapTextClear()
    {
        overLapEquipText.text = string.Empty;
    }

    void Start()
    {

    }

    /// <summary>
    /// 디스크립션 판넬을 세팅
    /// </summary>
    public void DescriptionImageSetting(Item _item, Image _image)
    {
        // 아이템 정보 및 멤버변수 세팅 
        item = _item; 
        image.sprite = _image.sprite; 
        itemDesc.text = item.itemDesc; 
    }

    /// <summary>
    /// 인벤토리에 장착 합시다
    /// </summary>
    public void TouchEquipStore() // 이쪽으로 가져와서 샵 아이템 구분 
    {
        // The price is read from the prefab's Item, not from the item field itself.
        if (InventoryBase.instance.GetGold() < item.go_ItemPrefab.GetComponent<Item>().GetPrice())
        {       
            // The message is set only when empty, so repeated taps within 1.5 s do not queue extra
            // clears.
            if (overLapEquipText.text == string.Empty)
            {
                overLapEquipText.text = "No Money!";
                Invoke("OverlapTextClear", 1.5f);
            }

            return;
        }

        if (!InventoryBase.instance.IsInventoryFull())  // 인벤토리가 꽉찼는가. 
        {
            // The scan stops at the first empty slot. Duplicates are matched by name only among
            // the slots before it.
            for (int i = 0; i < InventoryBase.instance.GetSlots().Length; i++)  // 인벤토리가 비어있지않는 곳이 있는지 체크 
            {
                // 빈곳을 발견한 경우 이탈 
                if (InventoryBase.instance.items[i] == null)
                {
                    break; 
                }

                // 비어있지 않으면서도 현재 아이템과 동일한 아이템을 이미 장착하였다면, 장착 이탈 
                if (InventoryBase.instance.items[i].name == item.go_ItemPrefab.name)
                {
                    SoundInfo.PlaySound("OverlapEquip");

                    if (overLapEquipText.text == string.Empty)
                    {
                        overLapEquipText.text = "Overlap Equip!";
                        Invoke("OverlapTextClear", 1.5f);
                    }

                    return;
                }
            }

            SoundInfo.PlaySound("Buy");
         
            /// 아이템 장착

            WeaponManager.instance.photonView.RPC("RpcEquipR", PhotonTargets.All, item.go_ItemPrefab.name);

            // These calls configure the prefab's own Item component, after all clients equipped it
            // by name through the RPC.
            Item itemComponent = item.go_ItemPrefab.GetComponent<Item>();
            itemComponent.playerController = PlayerController.instance;
            itemComponent.EquipParts();
            itemComponent.IntoInventory(itemComponent);
            itemComponent.isEquiped = true;

            // Gold is deducted only after equipping. The check above keeps it from going below
            // zero.
            InventoryBase.instance.SetGold(InventoryBase.instance.GetGold() - itemComponent.GetPrice());
            InventoryBase.instance.gold_Text.text = InventoryBase.instance.GetGold().ToString();
        }
        else
        {
            Debug.Log("기본 인벤토리가 꽉찼습니다.");
        }
    }
}
