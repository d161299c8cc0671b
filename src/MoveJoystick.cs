using UnityEngine;

public class MoveJoystick : MonoBehaviour
{
    [SerializeField]
    private RectTransform rect_BackGround;
    [SerializeField]
    private RectTransform rect_Joystick;
    private float radius;


    private bool isTouch;
    private Vector3 movePos;
    // Start is called before the first frame update
    void Start()
    {

        // The knob can travel at most half the background's width.
        radius = rect_BackGround.rect.width * 0.5f ;
    }
     
    public void MyOnDrag(Vector2 _pos)
    {
        Vector2 joyStickPos = _pos - new Vector2(rect_BackGround.position.x, rect_BackGround.position.y);
        joyStickPos = Vector2.ClampMagnitude(joyStickPos, radius);
        // Measured to where this call puts the knob. Scaled below to 0 to 5, so full radius gives
        // speed 5 and half radius gives 2.5.
        float magni = joyStickPos.magnitude / radius;

        rect_Joystick.localPosition = new Vector3(joyStickPos.x, joyStickPos.y, 0);

        magni *= 5;
        // The direction is unit length, and the speed carries the magnitude.
        joyStickPos = joyStickPos.normalized;
        PlayerController.instance.SetMoveDir(joyStickPos.x, joyStickPos.y);
        PlayerController.instance.SetMoveSpeed(magni);

    }
    public void MyOnEndDrag()
    {
        isTouch = false;
        rect_Joystick.localPosition = Vector3.zero;
        // Skips the player calls when no PlayerController instance exists.
        if (PlayerController.instance != null)
        {
            PlayerController.instance.SetMoveDir(0, 0);
            PlayerController.instance.SetMoveSpeed(0);
        }
    }
}
