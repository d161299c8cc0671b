using UnityEngine;

/// <summary>
/// 2020-05-11 
/// 마우스 조준에 관한 제어를 담당하는 스크립트 
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField] private Vector3 offset; // 카메라의 위치 값
    [SerializeField] private Vector3 targetPos; // 카메라가 향하고있는 방향
    private Vector3 cameraPosition;

    [SerializeField] private float cameraRotationLimit; // 위아래로 카메라를 움직일수있는 각도를 제한하는 변수
    private float currentCameraRotationX; // 직전 카메라의 X축 회전 정보

    public float shakeTime;
    public float shakeAmount = 0.7f;
    Vector3 originalPos;
    public float decreaseFactor = 1;
    bool bCameraShaking = false;

    Vector3 dollyDir;
    Vector3 dollyDirAdjusted;
    float distance;
    float minDistance = 0.2f;
    float maxDistance = 4f;
    float smooth = 10f;

    void Awake() // 시작 시점에서의 3인칭 카메라 위치 값을 통해 계산
    {
        // The distance and direction come from where the camera sits under its parent at load. For
        // example, local (0, 2, -4) gives distance 4.47 and a unit direction.
        dollyDir = transform.localPosition.normalized;
        distance = transform.localPosition.magnitude;
    }

    // Start is called before the first frame update
    void Start()
    {
        // This always replaces the inspector value with 25, so editing it in the scene has no
        // effect.
        cameraRotationLimit = 25f; // 수동 설정
    }

    public void ShootAnim()
    {
        transform.position += transform.forward * 0.1f;
    }


    void Update()
    {
        CameraCollisionCheck();
    }

    /// <summary>
    /// 카메라가 벽에 가려지지 않도록 카메라 거리를 조정합니다.
    /// </summary>
    void CameraCollisionCheck()
    {     
        Vector3 desiredCameraPos = dollyDir; // 고정된 카메라의 방향값
        Vector3 thisPos = transform.parent.TransformPoint(dollyDir * maxDistance); // 나의 정면에 대한 벡터 값

        Debug.DrawLine(transform.parent.position, thisPos, Color.red); // 시각적 피드백을 위한 라인 그리기

        RaycastHit hit; // 충돌 판정 

        // Only layer 11 blocks the camera. On a hit, the camera moves to 65% of the hit distance,
        // clamped to 0.2..4. For example, a hit at 3 gives 1.95. Height is then forced to 2.
        if (Physics.Linecast(transform.parent.position, thisPos, out hit, (1 << 11)))
        {
            distance = Mathf.Clamp(hit.distance * 0.65f, minDistance, maxDistance);
            transform.localPosition = Vector3.Lerp(transform.localPosition, desiredCameraPos * distance, Time.deltaTime * smooth);
            transform.localPosition = new Vector3(transform.localPosition.x, 2, transform.localPosition.z);
        }

        desiredCameraPos = dollyDir;
        // The second probe offsets the direction by 0.6 on local x before scaling by 4, so it
        // looks about 2.4 units to the side. Its else branch decides the reset: when it is clear,
        // the camera eases back to full distance even if the first probe hit.
        Vector3 wallThisPos = transform.parent.TransformPoint(new Vector3(desiredCameraPos.x + 0.6f, desiredCameraPos.y, desiredCameraPos.z) * maxDistance);

        Debug.DrawLine(transform.parent.position, wallThisPos, Color.green);

        if (Physics.Linecast(transform.parent.position, wallThisPos, out hit, (1 << 11)))
        {
            distance = Mathf.Clamp(hit.distance * 0.65f, minDistance, maxDistance);
            transform.localPosition = Vector3.Lerp(transform.localPosition, desiredCameraPos * distance, Time.deltaTime * smooth);
            transform.localPosition = new Vector3(transform.localPosition.x, 2, transform.localPosition.z);
        }
        else
        {
            distance = maxDistance;
            transform.localPosition = Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so shakeTime falls by fixed step
        // times decreaseFactor per call.
        TryShaking();
    }

    void CameraRotation()
    {
        float xRotation = Input.GetAxisRaw("Mouse Y"); // 마우스 입력에 따른 값
        currentCameraRotationX -= xRotation;
        currentCameraRotationX = Mathf.Clamp(currentCameraRotationX, -cameraRotationLimit, cameraRotationLimit);

        transform.localEulerAngles = new Vector3(currentCameraRotationX,0, 0f); // 로테이션 적용
    }

    /// <summary>
    /// 카메라 회전 Wrapper 
    /// </summary>
    public void CameraRotation(float angle)
    {
        Vector3 transformEulerAngle = new Vector3(-angle, 0, 0);

        Vector3 temp = (transform.rotation * Quaternion.Euler(transformEulerAngle)).eulerAngles;

        // eulerAngles wraps negative pitch to 320..360. This keeps the result within 40 degrees up
        // or down. Slerp clamps t to 1, so at frame times above 1/120 s the rotation is applied in
        // full.
        if ((temp.x >= 0 && temp.x < 40) || (temp.x > 320 && temp.x <= 360))
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, transform.rotation * Quaternion.Euler(transformEulerAngle), Time.deltaTime * 120);
        }
    }

    /// <summary>
    /// 외부 요인에 의해 카메라를 흔들수있게하는 인터페이스입니다.
    /// </summary>
    public void CameraShakingTrigger(float _time, float _amount)
    {
        // The rest position is captured at trigger time. Calling again mid-shake records the
        // shaken position as the new rest point.
        originalPos = gameObject.transform.localPosition;
        shakeTime = _time;
        shakeAmount = _amount;
        bCameraShaking = true;
    }

    /// <summary>
    /// 쉐이킹을 수행합니다.
    /// </summary>
    public void TryShaking()
    {
        if(bCameraShaking)
        {
            if (shakeTime > 0)
            {
                gameObject.transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shakeTime -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeTime = 0f;
                // When time runs out, the camera snaps back to the captured rest position.
                gameObject.transform.localPosition = originalPos;
                bCameraShaking = false;
            }
        }
    }

}
