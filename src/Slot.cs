/*
 * Base for inventory slot UI: holds an item and count, shows its image and count badge, and runs
 * drag-and-drop through DragSlot. Beginning a drag on a filled slot registers it as
 * DragSlot.instance.dragSlot. A drop on a slot of exactly the same type converts both slot
 * GameObject names to indices and calls ChangeSlot, which subclasses override. Ending the drag
 * hides the drag image and clears the reference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IPointerClickHandler
{
    public Item item;
    public int itemCnt;
    public Image itemImage;
    public Sprite ActivateSlotImage;
    public Sprite SlotImage;
    [SerializeField]
    protected Text text_Count;
    [SerializeField]
    protected GameObject go_CountImage;
    [SerializeField]
    protected RectTransform rect_Inventory;
    protected void SetAlpha(float _alpha)
    {
        Color color = itemImage.color;
        color.a = _alpha;
        itemImage.color = color;
    }
    public void AddItem(Item _item, int count = 1)
    {
        item = _item;
        itemCnt = count;
        itemImage.sprite = item.itemImage;
        // Only non-equipment items show a count; equipment hides the badge.
        if (item.itemType != Item.ItemType.Equipment)
        {
            text_Count.text = itemCnt.ToString();
            go_CountImage.SetActive(true);
        }
        else
        {
            text_Count.text = "0";
            go_CountImage.SetActive(false);
        }
        SetAlpha(1f);
    }
    public void SetSlotCount(int _count)
    {
        // Adds a delta rather than setting a value: a count of 1 with -1 gives 0, which clears the
        // slot.
        itemCnt += _count;
        text_Count.text = itemCnt.ToString();
        if (itemCnt <= 0)
        {
            ClearSlot();
        }
    }
    public void ClearSlot()
    {
        item = null;
        itemCnt = 0;
        itemImage.sprite = null;
        SetAlpha(0f);

        text_Count.text = "0";
        go_CountImage.SetActive(false);
    }
    protected virtual void ChangeSlot(int begIdx,int endIdx)
    {

    }
    protected bool CheckBaseInventoryBoundary(PointerEventData eventData)
    {
        float width = rect_Inventory.rect.xMax;
        float height = rect_Inventory.rect.yMax;

        // Tests against a rectangle centred on the screen centre, offset by the inventory's
        // localPosition, with rect xMax and yMax as half extents. Width 1920, x offset 100 and
        // xMax 300 give 760 to 1360. Returns true when the pointer lies outside it.
        float left = (Screen.width / 2) + (rect_Inventory.localPosition.x) - width;
        float right = (Screen.width / 2) + (rect_Inventory.localPosition.x) + width;
        float up = (Screen.height / 2) + (rect_Inventory.localPosition.y) + height;
        float down = (Screen.height / 2) + (rect_Inventory.localPosition.y) - height;

            if (eventData.position.x < left || eventData.position.x > right || eventData.position.y > up || eventData.position.y < down)
        {
            return true;
        }
        return false;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (item != null)
        {
            DragSlot.instance.dragSlot = this;
            DragSlot.instance.DragSetImage(itemImage);
            DragSlot.instance.transform.position = eventData.position;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (item != null)
        {
            DragSlot.instance.transform.position = eventData.position;
        }
    }
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        DragSlot.instance.SetColor(0);
        DragSlot.instance.dragSlot = null;
    }
    public virtual void OnDrop(PointerEventData eventData)
    {
        Debug.Log("OnDrop호출");
        // Type equality keeps BaseSlot and UniqueSlot drops apart. Slot GameObjects must be named
        // with their index digits, since Convert.ToInt32 throws FormatException on other names.
        if (DragSlot.instance.dragSlot != null &&
        DragSlot.instance.dragSlot.GetType() == this.GetType() && DragSlot.instance.dragSlot != null)
        {
            int begIdx = System.Convert.ToInt32(DragSlot.instance.dragSlot.name);
            int endIdx = System.Convert.ToInt32(gameObject.name);

            ChangeSlot(begIdx, endIdx);

        }
    }
    public virtual void OnPointerClick(PointerEventData eventData)
    {

    }
}
