/*
 * Moves a character along x toward a fixed target and along y toward jumpTarget, then feeds the
 * measured horizontal speed and vertical step to the animator. Move sets the speed and the Run
 * parameter from isRunning. Once a raised jumpTarget is reached, Jump waits 0.2 seconds and then
 * lowers it back to initY, the height recorded in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character : MonoBehaviour
{
    public bool isRunning = true;
    public Vector3 target;
    public Vector3 jumpTarget;

    public float speed, jumpSpeed;


    public float normalSpeed, fastSpeed;

    private float currPos, oldPos, currYPos, oldYPos;

    public float move, jump;

    public Animator m_Anim;

    public GameObject ground;

    public float initY;

    void Start()
    {
        initY = transform.position.y;
        speed = normalSpeed;
        target = new Vector3(0, 0.385f, 91);
        jumpTarget = transform.position;
    }

    void FixedUpdate()
    {
        m_Anim.SetFloat("Move", move);
        m_Anim.SetFloat("Jump", jump);
    }

    void Update()
    {
        // Positions are sampled before and after both moves, so move is horizontal units per
        // second and jump is this frame's signed vertical step, negative while falling.
        oldYPos = transform.position.y;
        oldPos = transform.position.x;
        Move();
        Jump();
        currPos = transform.position.x;
        currYPos = transform.position.y;
        move = Mathf.Abs(currPos - oldPos) / Time.deltaTime;
        jump = currYPos - oldYPos;

        
    }

    public void Move()
    {
        // Exact float equality, so InitTruck runs only on frames where x sits exactly at the x of
        // playerOutPos.
        if(transform.position.x == GameManager.Instance.backGround.GetComponent<BackGround>().playerOutPos.transform.position.x)
        {
            GameManager.Instance.backGround.GetComponent<BackGround>().InitTruck();
        }
        if (isRunning)
        {
            speed = fastSpeed;
            m_Anim.SetFloat("Run", 1);
        }
        else
        {
            speed = normalSpeed;
            m_Anim.SetFloat("Run", 0);
        }

        // y and z are copied from the current position so that MoveTowards changes only x; Jump
        // does the reverse for jumpTarget.
        target.y = transform.position.y;
        target.z = transform.position.z;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }

    public void Jump()
    {
        jumpTarget.x = transform.position.x;
        jumpTarget.z = transform.position.z;


        // Standing on a jumpTarget whose height differs from initY means the peak was reached; the
        // coroutine then sends the target back to initY.
        if (jumpTarget == transform.position)
        {
            if (transform.position.y != initY)
            {
                m_Anim.ResetTrigger("ReachingGround");
                StartCoroutine(JumpPeekWait());
            }
        }
        // Fires ReachingGround only near the ground, while falling, and in one of the four
        // come-back states.
        if (transform.position.y < 0.45f)
        {
            if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("IdleComeBackFromJump") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("ComeBackFromJump") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("ComeBackFromJump_Long") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("IdleComeBackFromJump_Long"))
            {
                if (jump < 0)
                {
                    m_Anim.SetTrigger("ReachingGround");
                }
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, jumpTarget, jumpSpeed * Time.deltaTime);
    }

    IEnumerator JumpPeekWait()
    {
        yield return new WaitForSeconds(0.2f);
        jumpTarget.y = initY;
    }
}
