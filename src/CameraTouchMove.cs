using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Turns the character and camera from touches that start on the right half of the screen.
/// </summary>
public class CameraTouchMove : MultiTouchZone
{

    [SerializeField]
    private Slider senstivitySlider;


    bool flag;
    Vector2 oldPos;
    Vector2 curPos;
    float sensitivite = 3f;

    /// <summary>
    /// Indexed by a touch's position in Input.touches, not its fingerId.
    /// </summary>
    private bool[] rights = new bool[10];
    private void LateUpdate()
    {

        TryRotation();

    }
    private void TryRotation()
    {
        // Look input is ignored while the store is open.
        if (Store.instance.IsStoreActivate)
            return;
        TryTouchRotation();
    }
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
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // The side is fixed when the touch begins, so a finger that later crosses the
                    // midline keeps its side.
                    if (Input.GetTouch(i).position.x < Screen.width / 2)
                        rights[i] = false;
                    else
                        rights[i] = true;
                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved && rights[i])
                {
                    // For example, delta (20, 0), deltaTime 0.016 and sensitivity 3 give an x of
                    // 0.96.
                    curPos = Input.GetTouch(i).deltaPosition * Input.GetTouch(i).deltaTime * sensitivite;
                    TouchRotation(curPos);
                    oldPos = curPos;

                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    rights[i] = false;
                }
            }
        }
    }
    private void TouchRotation(Vector2 dir)
    {
        // x turns the character and y tilts the camera.
        PlayerController.instance.CharacterRotation(dir.x);

        PlayerController.instance.GetCamera().GetComponent<CameraController>().CameraRotation(dir.y);

    }
}
