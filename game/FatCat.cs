/*
 * Drives an on-screen character that walks between its start position and a come-in point, offers
 * a rewarded-ad deal that doubles profit for a while, and counts down both the doubled-profit time
 * and the delay before it returns. Update moves it, and the horizontal distance moved feeds the
 * animator in FixedUpdate. Timer and ComeBackTimer advance by Time.deltaTime only when called, and
 * this class does not call them itself. ComeBackTimer chooses the walk target, and Move steers
 * toward it and flips the sprite to face it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FatCat : MonoBehaviour {

    /// <summary>
    /// comeBackTimer counts down from comeBackTime before the return, and timer counts down the
    /// doubled-profit seconds from doubleProfitTime.
    /// </summary>
    public double comeBackTime,comeBackTimer,timer;
    public GameObject fatCat;
    public double doubleProfitTime;
    public string comeBackAlarmTitle, comeBackAlarmDescription;
    public int nextComeBackAlarmTime;
    public Toggle enableAlarm;
    /// <summary>
    /// Only target.x is chosen, by EnterScene or ExitScene; initPos is the start spot, used as the
    /// exit point.
    /// </summary>
    private Vector3 target,initPos;
    public float speed;
    public GameObject player,heydarComePoint;
    public bool isFacingRight;
    /// <summary>
    /// move is this frame's horizontal distance, handed to the animator's "Move" float.
    /// </summary>
    private float oldPos, currPos,move;
    public Animator m_Anim;
    public Button button;

    public string getComeBackTimer() {
        return "fatCatComeBackTimer";
    }
    public string getFatCatTimer()
    {
        return "fatCatTimer";
    }
    // Use this for initialization
    void Start () {
        player = GameManager.Instance.backGround.GetComponent<BackGround>().player;
        Vector3 pos = transform.position;
        // Takes the player's depth so both share the same z.
        pos.z = player.transform.position.z;
        transform.position = pos;
        target = transform.position;
        initPos = transform.position;
        oldPos = currPos = transform.position.x;
        // Wave first runs 5 seconds after start, then every 10 seconds.
        InvokeRepeating("Wave", 5,10);
    }
	
	// Update is called once per frame
	void Update () {
        oldPos = currPos;
        Move();
        currPos = transform.position.x;
        // Abs makes walking left or right give the same positive animation value.
        move = Mathf.Abs(oldPos - currPos);

        if (timer > 0)
        {
            GameManager.Instance.panelManager.OpenFatCatTimer(true);
        }
        else
        {
            GameManager.Instance.panelManager.OpenFatCatTimer(false);
        }
    }

    private void FixedUpdate()
    {
        m_Anim.SetFloat("Move", move);
    }

    public void FatCatDeclined()
    {
        GameManager.Instance.panelManager.OpenFatCatPanel(false);
        comeBackTimer = comeBackTime;
    }

    public void ComeBackTimer()
    {
        if(comeBackTimer > 0)
        {
            comeBackTimer -= Time.deltaTime;
        }
        // Set once, on the frame the countdown enters its last 1 to 3 seconds, and only when the
        // player allows alarms.
        if (enableAlarm.isOn && comeBackTimer > 1 && comeBackTimer < 3 && comeBackTimer + Time.deltaTime >= 3)
        {
            GameManager.Instance.myAndroidBridge.SetAlarm(2,comeBackAlarmTitle, comeBackAlarmDescription, 4*60*60);
        }
        // Clamping lets the exact == 0 test below succeed after an overshoot, e.g. 0.01 - 0.02 =
        // -0.01 becomes 0.
        if (comeBackTimer < 0)
        {
            comeBackTimer = 0;
        }
        // Re-chosen on every call: walk in once the delay is over and money is not negative,
        // otherwise head back to the start.
        if (comeBackTimer == 0 && GameManager.Instance.totalMoney >= 0)
        {
            EnterScene();
        }
        else
        {
            ExitScene();
        }
    }

    /// <summary>
    /// Example: 3725 gives hour 1, minute 2, second 5, so "1 : 02 : 05". Minutes and seconds are
    /// padded to two digits, hours are not.
    /// </summary>
    public string changeToClockForm(int time)
    {
        int hour = time / 3600;
        int minute = (time % 3600) / 60;
        int second = (time % 3600) % 60;
        string hourText = hour.ToString();
        string minuteText;
        if (minute < 10)
        {
            minuteText = "0" + minute.ToString();
        }
        else
        {
            minuteText = minute.ToString();
        }
        string secondText;
        if (second < 10)
        {
            secondText = "0" + second.ToString();
        }
        else
        {
            secondText = second.ToString();
        }
        string clockText = hourText + " : " + minuteText + " : " + secondText;

        return clockText;
    }

    public void FatCatAccepted()
    {
        AdManager.Instance.DisplayVideoAd(false, delegate (bool _adShown) { // show rewarded ad
            // The reward applies only when the callback reports the ad as shown; otherwise a
            // notice is shown and the panel closes with both timers untouched.
            if (_adShown)
            {
                Debug.Log("ad shown");
                // perform reward operation here

                GameManager.Instance.UpdateNextForceAdTime();
                GameManager.Instance.fatCatMult = 2;
                timer = doubleProfitTime;
                GameManager.Instance.panelManager.OpenFatCatPanel(false);
                comeBackTimer = comeBackTime;
                if (enableAlarm.isOn)
                {
                    GameManager.Instance.myAndroidBridge.SetAlarm(2, comeBackAlarmTitle, comeBackAlarmDescription, 4 * 60 * 60);
                }
                GameManager.Instance.panelManager.OpenFatCatTimer(true);
                GameManager.Instance.panelManager.OpenFatCatAcceptPanel(true);
            }
            else
            {
                Debug.Log("ad showing failed!");
                GameManager.Instance.notificate(". ﺪﯿﻨﯿﺒﺑ ﻞﻣﺎﮐ ﺍﺭ ﻮﺋﺪﯾﻭ ﺎﻔﻄﻟ ﻩﺰﯾﺎﺟ ﺖﻓﺎﯾﺭﺩ ﯼﺍﺮﺑ");
                GameManager.Instance.panelManager.OpenFatCatPanel(false);
            }
        });
    }

    public void ComeBack()
    {
        AudioManager.Instance.Play("openMenu");
        // Zeroing the delay makes the next ComeBackTimer call send the character in.
        comeBackTimer = 0;
    }

    public void Timer()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // The text is built before clamping, but the int cast truncates a small negative such as
        // -0.02 to 0.
        GameManager.Instance.panelManager.fatCatTimerText.text = changeToClockForm((int)timer);
        if (timer < 0)
        {
            timer = 0;
        }
        // Runs on every call while timer stays at 0, keeping the multiplier at 1.
        if (timer == 0)
        {
            GameManager.Instance.fatCatMult = 1;
            GameManager.Instance.panelManager.OpenFatCatTimer(false);
        }
    }

    private void Move()
    {
        // Copying y and z from the current position keeps the motion horizontal.
        target.z = transform.position.z;
        target.y = transform.position.y;
        Flip(target);

        // MoveTowards does not overshoot, so x ends exactly on target.x, which Wave's equality
        // test depends on.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

        button.transform.position = transform.position;
    }

    private void Flip(Vector3 target)
    {
        // Negates scale x only when the target lies on the side opposite the facing; an equal x
        // leaves it unchanged.
        if (target.x < transform.position.x && isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
        }
        else if (target.x > transform.position.x && !isFacingRight)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
        }
    }

    private void EnterScene()
    {
        target.x = heydarComePoint.transform.position.x;
    }

    private void ExitScene()
    {
        target.x = initPos.x;
    }

    private void Wave()
    {
        m_Anim.SetTrigger("Wave");
        // Plays a clip only when standing exactly at the come point with neither panel open;
        // Range(1,7) on ints excludes 7, so each case 1 to 6 can be picked.
        if (transform.position.x == heydarComePoint.transform.position.x && !GameManager.Instance.panelManager.fatCatPanel.activeSelf && !GameManager.Instance.panelManager.fatCatAcceptPanel.activeSelf)
        {
            switch (UnityEngine.Random.Range(1,7))
            {
                case 1: AudioManager.Instance.Play("heydar", 40); break;
                case 2: AudioManager.Instance.Play("heydar1", 40); break;
                case 3: AudioManager.Instance.Play("heydar2", 40); break;
                case 4: AudioManager.Instance.Play("heydar5", 40); break;
                case 5: AudioManager.Instance.Play("heydar6", 40); break;
                case 6: AudioManager.Instance.Play("heydar7", 40); break;
            }
        }
    }
}
