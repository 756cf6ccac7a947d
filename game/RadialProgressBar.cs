/*
 * Draws a skill's radial bar and countdown each frame from the Skill's timers. While
 * executionTimer is zero or less it shows the cooldown: a white fill that grows as timer falls,
 * and the time left as mm:ss. While the skill is executing it shows an orange fill that drains
 * with executionTimer. The level number appears only above level 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class RadialProgressBar : MonoBehaviour
{
    public Skill skill;
    public Transform LoadingBar;
    public Transform TextIndicator;
    public Text lvlText;
    string min;
    string sec;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (skill.executionTimer <= 0)
        {
            if (skill.timer > 0)
            {
                // Minutes and seconds are zero-padded to two digits: a timer of 125 gives 2 and 5,
                // shown as 02:05; a hundred minutes or more shows three digits.
                if ((int)(skill.timer / 60) < 10)
                {
                    min = "0" + ((int)(skill.timer / 60)).ToString();
                }
                else
                {
                    min = ((int)(skill.timer / 60)).ToString();
                }
                if ((int)(skill.timer % 60) < 10)
                {
                    sec = "0" + ((int)(skill.timer % 60)).ToString();
                }
                else
                {
                    sec = ((int)(skill.timer % 60)).ToString();
                }
                TextIndicator.GetComponent<Text>().text = min + ":" + sec;
            }
            else
            {
                TextIndicator.GetComponent<Text>().text = string.Empty;
            }

            LoadingBar.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            // Fill is the part of the cooldown already passed: coolDown 60 with timer 45 left
            // gives 0.25.
            LoadingBar.GetComponent<Image>().fillAmount = (float)(skill.coolDown - skill.timer) / skill.coolDown;
        }
        else
        {
            // A running cooldown ends the execution: executionTimer is forced to 0, so the next
            // frame takes the cooldown branch.
            if (skill.timer > 0)
            {
                TextIndicator.GetComponent<Text>().text = string.Empty;
                skill.executionTimer = 0;
            }
            else {
                if ((int)(skill.executionTimer / 60) < 10)
                {
                    min = "0" + ((int)(skill.executionTimer / 60)).ToString();
                }
                else
                {
                    min = ((int)(skill.executionTimer / 60)).ToString();
                }
                if ((int)(skill.executionTimer % 60) < 10)
                {
                    sec = "0" + ((int)(skill.executionTimer % 60)).ToString();
                }
                else
                {
                    sec = ((int)(skill.executionTimer % 60)).ToString();
                }
                TextIndicator.GetComponent<Text>().text = min + ":" + sec;
            }
            LoadingBar.GetComponent<Image>().color = new Color(1, 0.7f, 0);
            // Fill is the share of execution time left, draining from 1 to 0 as executionTimer
            // counts down.
            LoadingBar.GetComponent<Image>().fillAmount = (float)skill.executionTimer / skill.timeOfExecution;
        }
        
        if (skill.level > 1)
        {
            lvlText.text = skill.level.ToString();
        }
        else {
            lvlText.text = string.Empty;
        }

    }
}
