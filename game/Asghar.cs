/*
 * Drives a character that gathers money objects. A repeating timer takes the first entry of
 * allMoney and turns the player toward it. It then either triggers a pick-up or jump animation, or
 * sets the player's Character target and running flag so the player approaches. Start must run
 * first: it records the resting height, starts the 0.6-second Collect timer and hands this
 * Animator to the Character component. The timed path acts only from the Idle state at that
 * height, while OnTriggerStay2D takes overlapping objects during pick-up and jump states, so both
 * paths share allMoney.
 */
using System.Collections.Generic;
using UnityEngine;

public class Asghar : MonoBehaviour
{

    /// <summary>
    /// Only index 0 is ever targeted by CollectMoney, and both collection paths remove entries, so
    /// list order decides what is chased next.
    /// </summary>
    public List<GameObject> allMoney;
    public GameObject player;
    /// <summary>
    /// Horizontal distance within which money counts as in reach; the vertical radii below then
    /// choose which pick-up animation fires.
    /// </summary>
    public float xCollectRadius;
    /// <summary>
    /// Maximum absolute vertical gap for a forward pick-up; it is tested before UpCollectRadius, so
    /// forward wins when both fit.
    /// </summary>
    public float ForwardCollectRadius;
    /// <summary>
    /// Upper bound on how far above the player money may be for a pick-up from above; money below
    /// the player never passes that test.
    /// </summary>
    public float UpCollectRadius;
    /// <summary>
    /// Separates walking (closer) from running (farther) toward money that is out of reach.
    /// </summary>
    public float xWalkRadius;
    public bool isFacingRight;
    public Animator m_Anim;
    public GameObject ground;
    /// <summary>
    /// Recorded in Start; Collect acts only while the player's y equals this value exactly.
    /// </summary>
    public float initY;
    /// <summary>
    /// Compared with the money's absolute y, not with its height above the player.
    /// </summary>
    public float longJumpThreshold;


    /// <summary>
    /// How far behind the player, against the facing direction, an overlapping object may be and
    /// still be taken in OnTriggerStay2D.
    /// </summary>
    public float backCollectOffSet;


    // Use this for initialization
    void Start()
    {
        initY = player.transform.position.y;
        // Calls Collect at once and then every 0.6 seconds for the life of this component.
        InvokeRepeating("Collect", 0, 0.6f);
        // The Character component is given this Animator, so both scripts drive the same animation
        // state.
        player.GetComponent<Character>().m_Anim = m_Anim;
    }

    /// <summary>
    /// Handles only the first money object. Within xCollectRadius it tests vertical offset in a
    /// fixed order: forward, above, the ground band, then a jump if the money's speed differs from
    /// the background's cashStackSpeed. When none of these matches, nothing happens. Out of reach,
    /// it sets the Character target beside the money and sets isRunning by xWalkRadius. Example
    /// with ForwardCollectRadius 1 and UpCollectRadius 2: money 1.5 above the player fails the
    /// forward test and passes the above test.
    /// </summary>
    public void CollectMoney()
    {
        // An empty list leaves the player where it is.
        if (allMoney.Count == 0)
            return;
        int toCollect = 0;
        // Facing is set before any branch, so pick-ups, jumps and walks all start turned toward
        // the target.
        Flip(allMoney[toCollect].transform.position);
        if (Mathf.Abs(player.transform.position.x - allMoney[toCollect].transform.position.x) < xCollectRadius)
        {
            if (Mathf.Abs(allMoney[toCollect].transform.position.y - player.transform.position.y) < ForwardCollectRadius)
            {
                m_Anim.SetTrigger("CollectMoneyFromForward");
                // The delay is a third of the current state's length. When this is reached through
                // Collect, that state is still Idle, because SetTrigger only switches state on a
                // later animator update.
                Destroy(allMoney[toCollect], m_Anim.GetCurrentAnimatorStateInfo(0).length / 3);
                // The entry leaves the list at once even though the object lives until the delayed
                // Destroy, so the next tick targets the next entry.
                allMoney.RemoveAt(toCollect);
                DialogWhileCollecting();
            }
            else if (allMoney[toCollect].transform.position.y - player.transform.position.y < UpCollectRadius && allMoney[toCollect].transform.position.y - player.transform.position.y > 0)
            {
                m_Anim.SetTrigger("CollectMoneyFromAbove");
                Destroy(allMoney[toCollect], m_Anim.GetCurrentAnimatorStateInfo(0).length / 3);
                allMoney.RemoveAt(toCollect);
                DialogWhileCollecting();
            }
            else if (allMoney[toCollect].transform.position.y > ground.transform.position.y - 0.3f && allMoney[toCollect].transform.position.y < ground.transform.position.y + 0.3f)
            {
                m_Anim.SetTrigger("CollectMoneyFromGround");
                Destroy(allMoney[toCollect], m_Anim.GetCurrentAnimatorStateInfo(0).length / 3);
                allMoney.RemoveAt(toCollect);
                DialogWhileCollecting();
            }
            else if (allMoney[toCollect].GetComponent<Money>().speed != GameManager.Instance.backGround.GetComponent<BackGround>().cashStackSpeed)
            {
                if (allMoney[toCollect].transform.position.y > longJumpThreshold)
                {
                    // Clears any pending ReachingGround trigger left from earlier before the jump
                    // trigger is set.
                    m_Anim.ResetTrigger("ReachingGround");
                    m_Anim.SetTrigger("StartLongJump");
                    // The jump aims 0.7 below the money; money at y 4.2 gives jumpTarget.y 3.5.
                    // The money stays in the list for OnTriggerStay2D to take during the jump
                    // states.
                    player.GetComponent<Character>().jumpTarget.y = allMoney[toCollect].transform.position.y - 0.7f;
                }
                else
                {
                    m_Anim.ResetTrigger("ReachingGround");
                    m_Anim.SetTrigger("StartJump");
                    player.GetComponent<Character>().jumpTarget.y = allMoney[toCollect].transform.position.y - 0.7f;
                }
            }
        }
        else if (Mathf.Abs(player.transform.position.x - allMoney[toCollect].transform.position.x) < xWalkRadius)
        {
            player.GetComponent<Character>().isRunning = false;
            if (isFacingRight)
            {
                // Stops 0.3 short on the near side: facing right with money at x 5 gives target
                // 4.7, and facing left gives 5.3.
                player.GetComponent<Character>().target.x = allMoney[toCollect].transform.position.x - 0.3f;
            }
            else
            {
                player.GetComponent<Character>().target.x = allMoney[toCollect].transform.position.x + 0.3f;
            }
        }
        else if (Mathf.Abs(player.transform.position.x - allMoney[toCollect].transform.position.x) > xWalkRadius)
        {
            if (isFacingRight)
            {
                player.GetComponent<Character>().target.x = allMoney[toCollect].transform.position.x - 0.3f;
            }
            else
            {
                player.GetComponent<Character>().target.x = allMoney[toCollect].transform.position.x + 0.3f;
            }
            player.GetComponent<Character>().isRunning = true;
        }
    }

    /// <summary>
    /// Turns the player by negating its localScale.x and toggling isFacingRight. It compares
    /// against this object's x, not the player's. Nothing changes when the x values are equal or
    /// when the facing already matches.
    /// </summary>
    public void Flip(Vector3 target)
    {

        // switch the way the player is labelled as facing
        if (target.x < transform.position.x && isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 theScale = player.transform.localScale;
            theScale.x *= -1;
            player.transform.localScale = theScale;


        }
        else if (target.x > transform.position.x && !isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 theScale = player.transform.localScale;
            theScale.x *= -1;
            player.transform.localScale = theScale;

        }
    }
    /// <summary>
    /// Timer entry point. The Idle check keeps a new pick-up or jump from starting while another
    /// runs, and the exact height check skips ticks while the player is off its resting height.
    /// </summary>
    public void Collect()
    {
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (player.transform.position.y == initY)
            {
                CollectMoney();
            }
        }
    }
    /// <summary>
    /// Runs each physics step while a collider overlaps. Each independent if matches one animator
    /// state, applies a timing window where one is given, and tests the same position bands as
    /// CollectMoney. It then takes the object unless it is more than backCollectOffSet behind the
    /// facing direction; taking means removing it from allMoney if present and destroying it.
    /// Example with backCollectOffSet 0.5, facing right at x 3: an object at x 2.6 gives 0.4 and is
    /// taken, while one at 2.4 gives 0.6 and is left.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("CollectMoneyFromForward"))
        {
            // normalizedTime below 0.8 limits grabbing to the first 80% of the clip's first play.
            if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
            {
                if (Mathf.Abs(other.gameObject.transform.position.y - player.transform.position.y) < ForwardCollectRadius)
                {
                    if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                    else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                }
            }
        }
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("CollectMoneyFromAbove"))
        {
            if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
            {
                if ((other.gameObject.transform.position.y - player.transform.position.y < UpCollectRadius) && (other.gameObject.transform.position.y - player.transform.position.y > 0))
                {
                    if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                    else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                }
            }
        }
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("CollectMoneyFromGround"))
        {
            if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
            {
                // Unlike the forward and above states, the ground state also requires horizontal
                // reach.
                if (Mathf.Abs(player.transform.position.x - other.gameObject.transform.position.x) < xCollectRadius)
                {
                    if ((other.gameObject.transform.position.y > ground.transform.position.y - 0.3f && other.gameObject.transform.position.y < ground.transform.position.y + 0.3f))
                    {
                        if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                        {
                            allMoney.Remove(other.gameObject);
                            Destroy(other.gameObject);
                        }
                        else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                        {
                            allMoney.Remove(other.gameObject);
                            Destroy(other.gameObject);
                        }
                    }
                }
            }
        }
        // No timing check here: anything in the band above is taken for the whole state.
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("ComeBackFromJump"))
        {
            if ((other.gameObject.transform.position.y - player.transform.position.y < UpCollectRadius) && (other.gameObject.transform.position.y - player.transform.position.y > 0))
            {
                if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                {
                    allMoney.Remove(other.gameObject);
                    Destroy(other.gameObject);
                }
                else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                {
                    allMoney.Remove(other.gameObject);
                    Destroy(other.gameObject);
                }
            }
        }
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("StartJump") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("StartJump_Long"))
        {
            // normalizedTime counts loops, so above 3 means after three full plays of the clip.
            if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 3)
            {
                if ((other.gameObject.transform.position.y - player.transform.position.y < UpCollectRadius) && (other.gameObject.transform.position.y - player.transform.position.y > 0))
                {
                    if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                    else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                }
            }
        }
        // The long jump opens at 2.5, earlier than the shared check above allows.
        if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("StartJump_Long"))
        {
            if (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 2.5f)
            {
                if ((other.gameObject.transform.position.y - player.transform.position.y < UpCollectRadius) && (other.gameObject.transform.position.y - player.transform.position.y > 0))
                {
                    if ((player.transform.position.x - other.gameObject.transform.position.x < backCollectOffSet && isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                    else if ((player.transform.position.x - other.gameObject.transform.position.x > -backCollectOffSet && !isFacingRight))
                    {
                        allMoney.Remove(other.gameObject);
                        Destroy(other.gameObject);
                    }
                }
            }
        }
    }

    void DialogWhileCollecting()
    {
        // Integer Random.Range excludes its upper bound, so this picks 1 or 2. The chosen clip
        // then plays with a 5% chance, subject to AudioManager's dialog gates.
        switch (Random.Range(1, 3))
        {
            case 1:
                AudioManager.Instance.Play("asghar20", 5);

                break;

            case 2:
                AudioManager.Instance.Play("asghar21", 5);
                break;
        }
    }

}
