/*
 * Drives the ball's vertical motion through its Rigidbody. Each frame it measures the ball's
 * height above the "Ground" layer with a downward raycast, and LateUpdate uses that height to
 * detect landing and restore two jumps. A mouse press spends one jump: it gives a fixed upward
 * velocity and then a fading force for as long as the button is held. JumpToBoard and
 * JumpByJumpBord are called from outside, zero the jump count and apply their own impulses. Death
 * state, camera following, tips and scoring all go through the NORNEREN_JumpController singleton.
 */
using UnityEngine;
using System.Collections;
public class NORNEREN_BallJump : MonoBehaviour
{
    public bool SeeJumpboard { get { return seeJumpboard; } }

    /// <summary>
    /// Upward velocity change in units per second given by each jump; JumpToBoard gives it in full
    /// or halved.
    /// </summary>
    private float JumpPressure = 20; // 20
    /// <summary>
    /// Peak of the continuous upward force JumpRoutine adds while the button is held; it fades
    /// linearly to zero over jumpTime.
    /// </summary>
    private float laterForce = 86;
    private float jumpBordForce = 75;

    /// <summary>
    /// The ball counts as landed when its raycast height above ground is below this value.
    /// </summary>
    private float minDistance = 0.4f;
    private float jumpTime = 0.4f;
    /// <summary>
    /// Jumps left before landing; landing resets it to 2, and the jump-board methods set it to 0.
    /// </summary>
    private int jumpNum = 2;

    /// <summary>
    /// Seconds without a new AddScoreNum call before the hit streak resets to zero.
    /// </summary>
    private float addTime = 1;

    /// <summary>
    /// canJump marks the grounded state, so the landing code runs once per touchdown and not on
    /// every frame.
    /// </summary>
    private bool canJump, isJump, jumpButtonPressed;

    private Rigidbody rig; // 该物体的刚体组件
    private Vector3 BallPos; // 该物体的位置
    private RaycastHit hit;
    private Ray ray;
    private Transform myTransform; // 该物体的位置指针
    /// <summary>
    /// Layer index, not a mask; Update turns it into a mask with 1 &lt;&lt; DefautLayer.
    /// </summary>
    private int DefautLayer;

    private float distance;

    private bool setData;

    private AudioSource myAudio;
    private AudioClip jumpClip, diamondClip;

    private bool seeJumpboard;

    /// <summary>
    /// Hits counted in the current streak; each hit must come within addTime of the previous one.
    /// </summary>
    private int curAddScoreNum;

    private void Awake()
    {
       // Also sets the global gravity to 40 downward, which affects every Rigidbody in the scene.
       NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.Initialize();
        Physics.gravity = Vector3.down * 40;
        myTransform = transform;
        rig = GetComponent<Rigidbody>();

        DefautLayer = LayerMask.NameToLayer("Ground");

        myAudio = GetComponent<AudioSource>();
        jumpClip = Resources.Load<AudioClip>("NORNEREN/Music/jump");
        diamondClip = Resources.Load<AudioClip>("NORNEREN/Music/diamond");

        // The chosen skin goes on the child "Ballrotate", not on this object.
        if (NORNEREN_MonoSingleton<GameControl>.GetInstance.m_curLxtySkin != null)
        {
            myTransform.Find("Ballrotate").GetComponent<Renderer>().material = NORNEREN_MonoSingleton<GameControl>.GetInstance.m_curLxtySkin;
        }
        else
        {
            Debug.LogWarning("没有选择材质");
        }
    }

    public void SeeJumpBoard(bool _active)
    {
        seeJumpboard = _active;
    }

    /// <summary>
    /// Uses the ball's current upward speed to choose a case, and zeroes jumpNum so mouse jumps
    /// stay blocked until landing. Between 11 and 12 the motion is cut only when height plus speed
    /// exceeds 13.5: for example, 3 + 11.5 = 14.5 stops the ball with no impulse, while 1 + 11.5
    /// leaves it moving. At 11 or below the ball is reset and gets the full JumpPressure.
    /// </summary>
    public void JumpToBoard(float _heightAboveCamera)
    {
        jumpNum = 0;

        float offset = 2.8f;
        float distance = _heightAboveCamera - offset;

        Debug.Log("速度" + rig.velocity.y + "    相机相对位移" + _heightAboveCamera);

        // Above 12 the ball is already rising fast: it is stopped, and gets a half impulse (10)
        // only when _heightAboveCamera is at most 0.9.
        if (rig.velocity.y > 12) // 如果是一直按着空格跳在往上跳，则忽略空格跳的响应
        {
            rig.velocity = Vector3.zero;
            if (_heightAboveCamera > 0.9f)
            {
            }
            else
            {
                rig.AddForce(JumpPressure * Vector3.up / 2, ForceMode.VelocityChange);
            }
        }
        else if (rig.velocity.y > 11) // 补偿跳
        {
            if (_heightAboveCamera + rig.velocity.y > 13.5) // 补偿向上跳
            {
                rig.velocity = Vector3.zero;
            }
        }
        else
        {
            rig.velocity = Vector3.zero;
            rig.AddForce(JumpPressure * Vector3.up / 1, ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Each call cancels the pending reset and schedules it again, so hits spaced under addTime
    /// apart keep counting. The second hit shows one tip and the third shows one of two tips;
    /// Random.Range with int bounds excludes 2, so rd is 0 or 1. Later hits show nothing.
    /// </summary>
    public void AddScoreNum()
    {
        CancelInvoke("RestoreAddNum");
        curAddScoreNum++;
        if (curAddScoreNum == 2)
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ShowWordTip(NORNEREN_JumpConst.zhangai2);
        }
        if (curAddScoreNum == 3)
        {
            int rd = Random.Range(0, 2);
            if (rd == 0)
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ShowWordTip(NORNEREN_JumpConst.zhangai31);
            }
            else
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ShowWordTip(NORNEREN_JumpConst.zhangai32);
            }
        }
        Invoke("RestoreAddNum", addTime);
    }
    private void RestoreAddNum()
    {
        curAddScoreNum = 0;
    }

    /// <summary>
    /// If the ray hits no ground within 1000 units, distance keeps its last value.
    /// </summary>
    private void Update()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }
        ray = new Ray(myTransform.position, Vector3.down); // 发射射线
        if (Physics.Raycast(ray, out hit, 1000, 1 << DefautLayer))
        {
            distance = myTransform.position.y - hit.point.y; // 射线发射起始点离击中点的距离
        }

        // 切换背景颜色
        if (Input.GetKeyDown(KeyCode.Space))
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ChangeBackgroundColor();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {

            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ShowTip(100);
        }

    }

    /// <summary>
    /// Runs after Update, so it sees this frame's distance. While the pointer is over UI, the
    /// return also skips landing detection and button-release handling.
    /// </summary>
    private void LateUpdate()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }

        if (UICamera.Raycast(Input.mousePosition))// 按在UI上不触发点击跳跃
        {
            return;
        }

        if (distance < minDistance)
        {
            if (!canJump)
            {
                // Landing turns camera following back on, cancels any remaining velocity and gives
                // back both jumps.
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.CameraFollow(true);

                canJump = true;
                rig.velocity = Vector3.zero;
                jumpNum = 2;
            }
        }
        else
        {
            if (canJump)
            {
                canJump = false;
            }
        }


        if (Input.GetMouseButtonDown(0))
        {
            // The flag is set before Jump so that JumpRoutine's loop sees the button as held from
            // its first frame.
            jumpButtonPressed = true;
            isJump = false;
            Jump();
        }

        if (Input.GetMouseButtonUp(0))
        {
            jumpButtonPressed = false;
        }
    }

    private void TestJump()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }

        // Two calls spend both jumps in a single frame.
        Jump();
        Jump();
    }

    public void AddDiamond()
    {
        myAudio.PlayOneShot(diamondClip);
    }

    public void StartAddScore()
    {
        StartCoroutine(AddScoreWithTime());
    }

    /// <summary>
    /// Reads the interval again on every cycle and never stops. While dead it only skips scoring,
    /// and each StartAddScore call starts another loop.
    /// </summary>
    private IEnumerator AddScoreWithTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.addScoreTime);
            if (!NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.AddScoreWithTime();
            }
        }
    }

    public void GameEnd()
    {
        // Clears the velocity and then turns gravity off, so the ball stays where it is unless
        // another force acts on it.
        rig.isKinematic = true;
        rig.velocity = Vector3.zero;
        rig.isKinematic = false;
        rig.useGravity = false;
    }

    /// <summary>
    /// Does nothing once jumps run out. Camera following stays off until the next landing. SetKey
    /// is called when the last jump is spent and setData is false. Because velocity is zeroed
    /// first, every jump starts at exactly JumpPressure upward, whatever the fall speed.
    /// </summary>
    private void Jump()
    {
        if (jumpNum <= 0)
        {
            return;
        }

        PlayJumpVoice();

        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.CameraFollow(false);
        jumpNum--;
        if (!setData && jumpNum == 0)
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ballUI.SetKey();
        }
        rig.velocity = Vector3.zero;
        rig.AddForce(Vector3.up * JumpPressure, ForceMode.VelocityChange);
        isJump = true;
        StartCoroutine(JumpRoutine());

    }

    private IEnumerator JumpRoutine()
    {
        float timer = 0; // 计时器

        while (jumpButtonPressed && timer < jumpTime)
        {
            float proportionCompleted = timer / jumpTime;
            // Example: at timer 0.2 of 0.4 the proportion is 0.5, so the force is 43 upward.
            // AddForce uses the default force mode, which scales by mass and time step.
            Vector2 thisFrameJumpVector = Vector2.Lerp(Vector3.up * laterForce, Vector2.zero, proportionCompleted);
            rig.AddForce(thisFrameJumpVector);
            timer += Time.deltaTime;
            yield return null; // 时间停止一帧并继续循环
        }

        isJump = false;
    }

    public void JumpByJumpBord()
    {
        SeeJumpBoard(false);
        PlayJumpVoice();
        jumpNum = 0;
        rig.isKinematic = true;
        rig.velocity = Vector3.zero;
        rig.isKinematic = false;
        // jumpNum 0 means the mouse cannot add jumps to the board launch before landing.
        rig.AddForce(Vector3.up * jumpBordForce, ForceMode.VelocityChange);
    }

    private void PlayJumpVoice()
    {
        myAudio.PlayOneShot(jumpClip);
    }
}
