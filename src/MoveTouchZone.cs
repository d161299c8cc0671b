/*
 * Drives the movement joystick from touches on the left half of the screen. A touch beginning
 * there moves the joystick background to the touch point, and its moves feed
 * MoveJoystick.MyOnDrag. When it ends, the joystick resets and the background returns to the
 * position saved in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveTouchZone : MonoBehaviour
{
    [SerializeField]
    private GameObject backGround;
    MoveJoystick moveJoystick;
    Vector3 oldPos;
    private bool bIsDown;
    private bool bIsDragging;
    private bool[] lefts = new bool[10];
    // Start is called before the first frame update
    void Start()
    {

        oldPos = backGround.transform.position;
        moveJoystick = backGround.GetComponent<MoveJoystick>();

    }

    // Update is called once per frame
    void Update()
    {
        TryTouchMove();
    }
    private void TryTouchMove()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Each finger keeps its side by its fingerId; fingers past the tenth are ignored.
                if (Input.GetTouch(i).fingerId >= lefts.Length)
                    continue;
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // A touch exactly at Screen.width / 2 (integer-divided) counts as left here
                    // and as right in CameraTouchMove, so it drives both.
                    if (Input.GetTouch(i).position.x > Screen.width / 2)
                        lefts[Input.GetTouch(i).fingerId] = false;
                    else
                    {
                        lefts[Input.GetTouch(i).fingerId] = true;
                        backGround.transform.position = Input.GetTouch(i).position;
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved && lefts[Input.GetTouch(i).fingerId])
                {
                    moveJoystick.MyOnDrag(Input.GetTouch(i).position);
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended && lefts[Input.GetTouch(i).fingerId])
                {
                    lefts[Input.GetTouch(i).fingerId] = false;
                    moveJoystick.MyOnEndDrag();
                    backGround.transform.position = oldPos;
                }
            }
        }
        else
        {
            // With no touches at all, every finger flag is cleared and the joystick is reset each
            // frame, so no flag outlives the last finger.
            System.Array.Clear(lefts, 0, lefts.Length);
            moveJoystick.MyOnEndDrag();
            backGround.transform.position = oldPos;

        }
    }

}
