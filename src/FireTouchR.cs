/*
 * Right fire button mirroring FireTouchL. pushR is only set while FireTouchL.pushL is clear, and
 * Update clears pushR when pushL is clear and no MultiTouchZone pointer is down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireTouchR :MultiTouchZone
{
    public static bool pushR;
    private void Update()
    {
        if (!FireTouchL.pushL && !MultiTouchZone.isDown)
        {
            pushR = false;
        }
    }
    public void FireRButtonDown()
    {
        if(!FireTouchL.pushL)
            pushR = true;
    }
    public void FireRButtonUp()
    {
        if(!FireTouchL.pushL)
            pushR = false;
    }
    public  void PointerEnter()
    {
        if (!FireTouchL.pushL)
        {
            if (isDragging)
                pushR = true;
            if (isDown)
                pushR = true;

        }

    }
}
