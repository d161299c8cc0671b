/*
 * Left fire button whose static pushL cannot turn on while FireTouchR.pushR is set. Update
 * releases it once neither the right button nor any MultiTouchZone pointer is down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireTouchL : MultiTouchZone
{
    public static bool pushL;
    private void Update()
    {
        if (!FireTouchR.pushR && !MultiTouchZone.isDown)
        {
            pushL = false;
        }
    }
    public void FireLButtonDown()
    {
        if (!FireTouchR.pushR)
            pushL = true;
    }
    public void FireLButtonUp()
    {
        if (!FireTouchR.pushR)
            pushL = false;
    }
    public   void PointerEnter()
    {
        if (!FireTouchR.pushR)
        {
            if (isDragging)
                pushL = true;
            if (isDown)
                pushL = true;

        }

    }

}
