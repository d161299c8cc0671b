/*
 * Jump button whose static isJump is set by presses and by a pointer entering while any zone is
 * dragged or pressed. Pointer exit clears it, and Update clears it once no zone is down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchJump : MultiTouchZone
{
    public static bool isJump;

    private void Update()
    {
        if (!isDown)
            isJump = false;
    }
    public void FireTouchDown()
    {
        isJump = true;
    }
    public void FireTouchUp()
    {
        isJump = false;
    }
    public void PointerEnter()
    {
        if (isDragging)
            isJump = true;
        if (isDown)
            isJump = true;
    }
    public void PointerExit()
    {
        isJump = false;
    }
   

}
