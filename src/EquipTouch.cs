/*
 * Clicking this UI element sets the static Equip.bTouchEquip flag; nothing here clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class EquipTouch :  MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Equip.bTouchEquip = true;
    }
    [SerializeField]
    private GameObject go_EquipTouchImage;
    public static bool CanEquip = false;
}
