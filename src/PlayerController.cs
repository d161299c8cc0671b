using UnityEngine;

/// <summary>
/// 2020-05-05
/// 포톤PUN 기반으로 플레이어의 이동, 달리기, 점프를 제어하는 스크립트입니다.
/// </summary>
public class PlayerController : Photon.PunBehaviour
{
    // 플레이어 스피드를 조절하는 변수 모음
    [SerializeField] private float applySpeed; 
    [SerializeField] private float walkSpeed;
    [SerializeField] private float runSpeed;

    // 점프 누적치
    [SerializeField] private float jumpForce;

    private bool isRun = false; 
    private bool isJump = false; 
    
    private bool isTouchMove = false;
    private bool isShot = false;
    private bool isDead = false;
    
    // 플레이어의 회전속도를 조정하는 변수
    private float rotateSpeed = 100f;

    private float moveDirX; // 방향
    private float moveDirZ; // 방향

    private Rigidbody myRigd; // 리지드 바디
    private Camera theCamera;
    private Animator anim;// 캐릭터의 애니메이션을 제어하는 컨트롤러
    private BoxCollider boxCollider;
    
    GameObject disconnect;

    bool canJump = true; // 쿨타임 체크변수
    // Space pressed and LeftShift released since the last physics step.
    bool jumpKeyDown, runKeyUp;
    public static PlayerController instance;
    
    void Start()
    {
        // Only the owning client turns on child 0's camera, looks up the Disconnect panel and
        // becomes the static instance. Remote copies turn that camera off. Child 0 must carry a
        // Camera.
        if (photonView.isMine)
        {
            disconnect = GameObject.FindGameObjectWithTag("TankCanvas").transform.FindChild("Disconnect").gameObject;
            this.transform.GetChild(0).gameObject.GetComponent<Camera>().enabled = true;
            instance = this;
        }
        else
        {
            this.transform.GetChild(0).gameObject.GetComponent<Camera>().enabled = false;
        }

        myRigd = this.GetComponent<Rigidbody>();
        theCamera = GetComponentInChildren<Camera>();
        anim = this.GetComponent<Animator>();
        boxCollider = this.GetComponent<BoxCollider>();

        // Start overwrites the inspector speeds. Walk and run are both 4, so Shift sets the run
        // flags but does not change speed.
        walkSpeed = 4f; // 클래스 세팅에 도입
        runSpeed = 4f;
        jumpForce = 6f;
        applySpeed = 4f;
    }
    
    private void FixedUpdate()
    {
        if (photonView.isMine)
        {
            // A dead owner skips all input, movement and jumping.
            if (isDead) return;

            KeyInputCheck();
            ActionTry();
            jumpKeyDown = runKeyUp = false;
           
        }
    }

    /// <summary>
    /// A key's press or release is seen in one frame only, and a frame may run no physics step, so
    /// it is kept for the next FixedUpdate.
    /// </summary>
    void Update()
    {
        jumpKeyDown |= Input.GetKeyDown(KeyCode.Space);
        runKeyUp |= Input.GetKeyUp(KeyCode.LeftShift);
    }

    public void FootStepRight()
    {
        // Only the owner sends the RPC. It reaches every client, including this one.
        if(photonView.isMine)
        {
            BroadCastSoundForRpc("FootStep", transform.position);
        }
    }

    public void FootStepLeft()
    {
        if(photonView.isMine)
        {
            BroadCastSoundForRpc("FootStep", transform.position);
        }
    }

    public Camera GetCamera() { return theCamera; }

    void KeyInputCheck() // 움직임 키 체크
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                disconnect.SetActive(true);
            }
        }

        // While touch movement is active, keyboard axes are not read, so the values from
        // SetMoveDir stay in effect.
        if (!isTouchMove)
        {
            moveDirX = Input.GetAxisRaw("Horizontal");
            moveDirZ = Input.GetAxisRaw("Vertical");
        }
        
        anim.SetFloat("h", moveDirX);
        anim.SetFloat("v", moveDirZ);
        
    }

    /// <summary>
    /// 인터페이스 실행함수들 모음 
    /// </summary>
    void ActionTry()
    {
        // Order matters. Move uses applySpeed before TryRun may reset it. For example, backward
        // input under -0.3 moves at 2, then RunningCancel sets it back to 4 for the next step.
        TryMove();
        TryRun();
        TryJump();
        TryJumpTouch();
    }

    /// <summary>
    /// 이동 키세팅
    /// </summary>
    private void TryMove()
    {
        if(moveDirX != 0 || moveDirZ !=0)
        {
            anim.SetBool("IsWalk", true);
            Move();
        }
        else
        {
            anim.SetBool("IsWalk", false);
            return;
        }
    }

    /// <summary>
    /// RigidBody Move
    /// </summary>
    void Move() // 움직임 제어
    {
        if (moveDirZ < -0.1f)
        {
            applySpeed = 2f;
        }

        Vector3 movementHorizontal = transform.right * moveDirX;
        Vector3 movementVertical = transform.forward * moveDirZ;
        // Normalizing keeps diagonals from being faster. At speed 4 and a 0.02 s fixed step, each
        // step moves 0.08 units.
        Vector3 movementResult = (movementHorizontal + movementVertical).normalized * applySpeed * Time.deltaTime;

        myRigd.MovePosition(transform.position + movementResult);
    }

    void TryRun() // 달리기 키 세팅  
    {
        anim.SetFloat("Speed", applySpeed);

        if (moveDirZ < -0.3f)  
        {
            RunningCancel();

            return;
        }
        else
        {
            if (Input.GetKey(KeyCode.LeftShift)) // 쉬프트 홀드시에 달리기 , 그 외엔 걷기 
            {
                Running();


            }
            if (runKeyUp)
            {
                RunningCancel();
            }
        }
    }

    void Running()
    {
        anim.SetBool("IsRun", true);
        isRun = true;
        applySpeed = runSpeed;
    }
    void RunningCancel()
    {
        anim.SetBool("IsRun", false);
        isRun = false;
        applySpeed = walkSpeed;
    }

    /// <summary>
    /// 키보드 점프 유무
    /// </summary>
    void TryJump()
    {
        IsGround();

        if (jumpKeyDown && !isJump)
        {
            Jump();
        }
    }

    private bool IsGround() // 착지상황 판단 
    {
        // isJump ends up true when no ground is found within half the box's half-height below the
        // pivot. For example, extents.y 1 casts 0.5 units.
        isJump = Physics.Raycast(transform.position, Vector3.down, (boxCollider.bounds.extents.y) * 0.5f);

        isJump = !isJump;

        return isJump;
    }

    /// <summary>
    /// 점프 사운드와 애니메이션 재생을 위한 RPC
    /// </summary>
    [PunRPC]
    void Rpc_Jump()
    {
        SoundInfo.PlayBroadCastSound("Jump", transform.position);

        if (anim != null)
            anim.SetTrigger("Jump");
    }
   
    public void AttackAnimation(string _attackMotion)
    {
        // AllViaServer delivers the trigger to every client, the sender included, in the order the
        // server relays it.
        photonView.RPC("Rpc_Attack", PhotonTargets.AllViaServer, _attackMotion);
    }

    /// <summary>
    /// 공격 애니메이션 재생을 위한 RPC 
    /// </summary>
    /// <param name="_attackMotion"></param>
    [PunRPC]
    void Rpc_Attack(string _attackMotion)
    {
        if (anim != null)
            anim.SetTrigger(_attackMotion);
    }

    /// <summary>
    /// 모바일 환경 점프 유무
    /// </summary>
    public void TryJumpTouch() 
    {
        IsGround();
        
        // Touch jumping needs ground contact, the TouchJump flag and the 0.2 s cooldown. The
        // keyboard path does not check canJump.
        if (!isJump && TouchJump.isJump && canJump)
        {
            Jump();
        }
    }

    void Jump()
    {
        canJump = false;

        photonView.RPC("Rpc_Jump", PhotonTargets.All);

        // This replaces the whole velocity, so horizontal speed is zeroed at takeoff. Only the
        // owner sets it. Other clients receive just the sound and animation.
        myRigd.velocity = transform.up * jumpForce; // 벨로시티
        Invoke("JumpCoolTimeSetup", 0.2f);
    }

    /// <summary>
    /// 쿨타임 00.20f
    /// </summary>
    void JumpCoolTimeSetup()
    {
        canJump = true;
    }

    public void BroadCastSoundForRpc(string _name, Vector3 pos)
    {
        photonView.RPC("Rpc_SoundBroadCast", PhotonTargets.All, _name, pos);
    }

    [PunRPC]
    void Rpc_SoundBroadCast(string _name, Vector3 pos)
    {
        SoundInfo.PlayBroadCastSound(_name, pos);
    }

    void Rotate() // 캐릭터 2인칭 뷰 회전 처리 
    {
        CharacterRotation();
    }

    // 좌우 캐릭터 회전 
    void CharacterRotation()
    {
        float _yRotation = Input.GetAxisRaw("Mouse X"); // 마우스 입력에 따른 값
        Vector3 _characterRotationY = new Vector3(0f, _yRotation, 0f) * rotateSpeed;
        
        myRigd.MoveRotation(myRigd.rotation * Quaternion.Euler(_characterRotationY)); // 로테이션 적용
    }

    public void CharacterRotation(float angle)
    {
        Vector3 transformEulerAngle = new Vector3(0, angle, 0);

        // t is deltaTime times 100, which clamps to 1 at steps of 0.01 s or more, so the full
        // angle is usually applied at once.
        transform.rotation = Quaternion.Slerp(myRigd.rotation, myRigd.rotation * Quaternion.Euler(transformEulerAngle), Time.deltaTime * rotateSpeed);
    }

    public bool GetIsDead() { return isDead; }
    public bool GetIsRun() { return isRun;  }
    public bool GetIsJump() { return isJump; }
    public Animator GetAnim() { return anim; }
    public Rigidbody GetRigd() { return myRigd; }
    public bool GetIsShot() { return isShot; }
    public void SetIsDead(bool _dead) { isDead = _dead; }
    public void SetMoveDir(float moveX, float moveZ) 
    {
        moveDirX = moveX;
        moveDirZ = moveZ;
    }

    public void SetMoveSpeed(float speed)
    {
        // A speed of 0 hands control back to the keyboard axes at walking speed. Any other value
        // makes touch input drive movement.
        applySpeed = speed == 0f ? walkSpeed : speed;

        if(speed == 0f)
        {
            isTouchMove = false;
        }
        else
        {
            isTouchMove = true;
        }
    }

    public void SetIsShot(bool _shot) { isShot = _shot; }
}
