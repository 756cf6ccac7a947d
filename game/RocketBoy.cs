/*
 * Moves a character that hovers near its start point carrying a box and drops the box when
 * Clicked. EnterScene makes it active: Move then picks a new random target each time it reaches
 * the old one, and after 30 seconds it heads back to where it started. Its target's z follows the
 * player's, it mirrors itself to face its target, and its button follows its position. Clicked
 * drops a box, starts the exit and refuses further clicks for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RocketBoy : MonoBehaviour
{

    public Button button;
    public bool isExiting = true;
    public Vector3 target;
    public GameObject ground;
    public GameObject player;
    public float speed;
    private Vector3 initPos;
    public bool isFacingRight;
    public bool up;
    public GameObject inHandBox;
    public GameObject boxPrefab;
    public GameObject houshang;
    public Animator m_Anim;
    public bool justUsed;
    // Use this for initialization
    void Start()
    {
        player = GameManager.Instance.backGround.GetComponent<BackGround>().player;
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, player.transform.position.z);
        transform.position = pos;
        // The start point is both the first target and the spot it returns to while isExiting,
        // which starts true, so it waits there until EnterScene.
        target = transform.position;
        initPos = transform.position;
        ground = GameManager.Instance.backGround.GetComponent<BackGround>().ground;
        m_Anim = houshang.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }
    public void Move()
    {
        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // marks arrival; while isExiting no new target is picked and it stays at initPos.
        if (target == transform.position && !isExiting)
        {
            RandomMove();
        }
        if (isExiting)
        {
            target.x = initPos.x;
            target.y = initPos.y;
            target.z = player.transform.position.z;
        }
        target.z = player.transform.position.z;
        Flip(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        button.transform.position = transform.position;
    }
    public IEnumerator EnterScene()
    {

        inHandBox.SetActive(true);
        isExiting = false;
        // Sets rocketBoyTimer to 120 on entry; the character itself leaves after 30 seconds.
        GameManager.Instance.rocketBoyTimer = 120;
        yield return new WaitForSeconds(30);
        ExitScene();
    }
    public void RandomMove()
    {
        float height = 2;
        // Alternates high and low targets: every other call aims between 3.5 and 4.0, the others
        // between 1.7 and 2.5.
        up = !up;
        if (up)
        {
            height = UnityEngine.Random.Range(3.5f, 4.0f);
        }
        else if (!up)
        {
            height = UnityEngine.Random.Range(1.7f, 2.5f);
        }
        Vector3 newTarget = new Vector3(0, 0, 0);
        newTarget.y = height;
        newTarget.z = player.transform.position.z;
        // Steps 0.9 back toward the middle near the edges; the bounds shift with facing. Between
        // them newTarget.x stays 0, sending it to the centre.
        if ((!isFacingRight && transform.position.x > -1.4f) || (isFacingRight && transform.position.x > 2.3f))
        {
            newTarget.x = transform.position.x - 0.9f;
        }
        else if ((!isFacingRight && transform.position.x < -2.3f) || (isFacingRight && transform.position.x < 1.4f))
        {
            newTarget.x = transform.position.x + 0.9f;
        }
        target = newTarget;

        // The integer Range excludes its maximum, so rand is 1 to 5, one value per clip.
        int rand = UnityEngine.Random.Range(1, 6);
        switch (rand)
        {
            case 1:
                AudioManager.Instance.Play("hooshang1", 10);
                break;
            case 2:
                AudioManager.Instance.Play("hooshang2", 10);
                break;
            case 3:
                AudioManager.Instance.Play("hooshang3", 10);
                break;
            case 4:
                AudioManager.Instance.Play("hooshang4", 10);
                break;
            case 5:
                AudioManager.Instance.Play("hooshang5", 10);
                break;
        }
    }
    public void ExitScene()
    {
        isExiting = true;
    }

    public void Flip(Vector3 target)
    {
        // Turning mirrors localScale.x; when the target's x equals the current x the facing is
        // kept.
        if ((target.x < transform.position.x) && isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
        else if ((target.x > transform.position.x) && !isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
    public void Clicked()
    {
        if (!justUsed)
        {
            // DisableButton sets justUsed before its first yield, so a second click in the same
            // frame is already refused.
            StartCoroutine(DisableButton());
            m_Anim.SetTrigger("Release");
            GameObject clone = Instantiate(boxPrefab, inHandBox.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            clone.GetComponent<Money>().isBox = true;
            ExitScene();
            // Range(1, 5) gives 1 to 4, one value per clip.
            int rand = UnityEngine.Random.Range(1, 5);
            switch (rand)
            {
                case 1:
                    AudioManager.Instance.Play("hooshang6", 70);
                    break;
                case 2:
                    AudioManager.Instance.Play("hooshang7", 70);
                    break;
                case 3:
                    AudioManager.Instance.Play("hooshang8", 70);
                    break;
                case 4:
                    AudioManager.Instance.Play("hooshang9", 70);
                    break;
            }
        }
            

    }
    IEnumerator DisableButton()
    {
        justUsed = true;
        inHandBox.SetActive(false);
        // After five seconds the box shows in hand again, even if the character is still leaving
        // or already back at its start.
        yield return new WaitForSeconds(5);
        justUsed = false;
        inHandBox.SetActive(true);
    }

    
}
