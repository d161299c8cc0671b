/*
 * Base for touch buttons that records drag and press state from the EventSystem in static fields.
 * Every subclass instance shares one isDragging, one isDown and the latest event, so a press on
 * any zone reads as down in all of them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MultiTouchZone : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
   protected static bool isDragging;
   protected static bool isDown;
   protected static PointerEventData pointerEventData = null;
   public void OnBeginDrag(PointerEventData eventData)
   {
      pointerEventData = eventData;
      isDragging = true;
   }
   public void OnDrag(PointerEventData eventData)
   {
      pointerEventData = eventData;
      isDragging = true;
   }

   public void OnEndDrag(PointerEventData eventData)
   {
      pointerEventData = eventData;
      isDragging = false;
   }
   public void OnPointerDown(PointerEventData eventData)
   {
      pointerEventData = eventData;
      isDown = true;
   }
   public void OnPointerUp(PointerEventData eventData)
   {
      pointerEventData = eventData;
      isDown = false;
   }

}
