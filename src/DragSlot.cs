/*
 * Singleton holding the slot being dragged and the floating image that follows the pointer.
 * DragSetImage shows the image at full alpha and SetColor(0) hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragSlot : MonoBehaviour
{
    public static DragSlot instance;
    public Slot dragSlot;
    [SerializeField]
    private Image itemImage;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;    
    }
    public void DragSetImage(Image _itemImage)
    {
        itemImage.sprite = _itemImage.sprite;
        SetColor(1);
    }
    public void SetColor(float _alpha)
    {
        Color color = itemImage.color;
        color.a = _alpha;
        itemImage.color = color;
    }
}
