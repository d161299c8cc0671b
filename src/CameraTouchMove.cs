/*
 * Turns touch drags on the right half of the screen into character rotation from horizontal
 * movement and camera rotation from vertical movement, every LateUpdate. All input is skipped
 * while the store is open. Each finger is tagged left or right when it begins and keeps that tag
 * until it ends.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraTouchMove : MultiTouchZone
{

    [SerializeField]
    private Slider senstivitySlider;


    bool flag;
    Vector2 oldPos;
    Vector2 curPos;
    float sensitivite = 3f;

    /// <summary>
    /// Indexed by a touch's fingerId, which stays the same while the finger is down. Fingers past
    /// the tenth are ignored.
    /// </summary>
    private bool[] rights = new bool[10];
    private void LateUpdate()
    {

        TryRotation();

    }
    private void TryRotation()
    {
        if (Store.instance.IsStoreActivate)
            return;
        TryTouchRotation();
    }
    /// <summary>
    /// Replaces the default multiplier of 3 used by TryTouchRotation.
    /// </summary>
    public void SetSensitivite(float _val)
    {
        sensitivite = _val;
    }
    private void TryTouchRotation()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).fingerId >= rights.Length)
                    continue;
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // A touch exactly at Screen.width / 2 (integer-divided) counts as right here
                    // but as left in MoveTouchZone.
                    if (Input.GetTouch(i).position.x < Screen.width / 2)
                        rights[Input.GetTouch(i).fingerId] = false;
                    else
                        rights[Input.GetTouch(i).fingerId] = true;
                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved && rights[Input.GetTouch(i).fingerId])
                {
                    // Scaled by the frame's deltaTime and the sensitivity: a 20-pixel move over
                    // 0.016 s at sensitivity 3 gives 0.96.
                    curPos = Input.GetTouch(i).deltaPosition * Input.GetTouch(i).deltaTime * sensitivite;
                    TouchRotation(curPos);
                    oldPos = curPos;

                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    rights[Input.GetTouch(i).fingerId] = false;
                }
            }
        }
    }
    private void TouchRotation(Vector2 dir)
    {
        PlayerController.instance.CharacterRotation(dir.x);

        PlayerController.instance.GetCamera().GetComponent<CameraController>().CameraRotation(dir.y);

    }
}
