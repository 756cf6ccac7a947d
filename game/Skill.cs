using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill unlocked and upgraded through the abilities. Its button uses it when it is ready and of
/// level above 0. QuickCash pays at once and goes straight to cooldown; the others run for
/// timeOfExecution seconds, then revert and cool down for coolDown seconds. The rocket boy carries
/// a Skill of its own that RocketBoyClicked sets up and uses.
/// </summary>
public class Skill : MonoBehaviour
{
    public SkillType type;
    public int level;
    public string myName;
    public Sprite icon;
    public Button skillButton;

    public float coolDown;
    public double timer; // seconds of cooldown left

    public float timeOfExecutionDefault;
    public float timeOfExecution;
    public double executionTimer; // seconds of effect left

    public bool isReadyToUse;
    public bool finishedExecution = true;
    public bool isFirstExecute = true;

    // The strength the running effect was applied with, so the end takes back exactly that.
    int number;

    public string getLevel()
    {
        return "skillLevel" + type;
    }

    public string getTimer()
    {
        return "skillTimer" + type;
    }

    public string getExecutionTimer()
    {
        return "skillExecutionTimer" + type;
    }

    public string getTimeOfExecution()
    {
        return "skillTimeOfExecution" + type;
    }

    public string getIsFirstExecute()
    {
        return "skillIsFirstExecute" + type;
    }

    void Start()
    {
        // The rocket boy's effect does not outlive a restart: Load has already multiplied the
        // periods back.
        if (gameObject == GameManager.Instance.rocketBoySkill)
        {
            GameManager.Instance.rbFlag = false;
        }
    }

    void Update()
    {
        if (!finishedExecution && executionTimer <= 0)
        {
            // Ended from outside: a prestige zeroes the effect and resets the numbers it changed.
            EndExecution(false);
        }
        else if (!finishedExecution)
        {
            executionTimer -= Time.deltaTime;
            if (type == SkillType.AutoTap)
            {
                AutoTap();
            }
            if (executionTimer <= 0)
            {
                EndExecution(true);
            }
        }
        else if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
        }
    }

    /// <summary>
    /// Ready when neither the effect nor the cooldown is running.
    /// </summary>
    public bool CheckCoolDown()
    {
        return timer <= 0 && finishedExecution;
    }

    /// <summary>
    /// The strength at a level: seconds of business profit for QuickCash; for the others business
    /// speed, taps per second, cash-stack chance factor or tap profit factor. Level 0, which only
    /// the rocket boy uses, acts as level 1.
    /// </summary>
    public int getNumber(int level)
    {
        if (type == SkillType.QuickCash)
        {
            return 60 * (level + 1);
        }
        return System.Math.Max(level, 1) + 1;
    }

    public void SkillButtonPressed()
    {
        if (isReadyToUse && level > 0)
        {
            Use();
        }
    }

    public void Use()
    {
        GameManager gameManager = GameManager.Instance;
        BackGround backGround = gameManager.backGround.GetComponent<BackGround>();
        number = getNumber(level);
        isReadyToUse = false;
        isFirstExecute = false;

        switch (type)
        {
            case SkillType.QuickCash:
                gameManager.AddValueTotalMoney(gameManager.GetBusinessProfit(number));
                gameManager.totalQuickCash++;
                gameManager.achievments[(int)AchievmentType.QuickCash].Refresh();
                backGround.GenerateQuickCashParticle();
                timer = coolDown;
                return;
            case SkillType.BusinessSuperCharged:
                for (int i = 0; i < gameManager.buildings.Count; i++)
                {
                    gameManager.buildings[i].period /= number;
                    gameManager.buildings[i].timer /= number;
                }
                if (gameObject == gameManager.rocketBoySkill)
                {
                    gameManager.rbFlag = true;
                }
                gameManager.totalBusinessSuperCharged++;
                gameManager.achievments[(int)AchievmentType.BusinessSuperCharged].Refresh();
                backGround.GenerateSuperChargerParticle();
                break;
            case SkillType.AutoTap:
                gameManager.autoTapTimer = 0;
                gameManager.totalAutoTap++;
                gameManager.achievments[(int)AchievmentType.AutoTap].Refresh();
                break;
            case SkillType.CashStackChance:
                gameManager.player.cashStackChance *= number;
                backGround.currentCashStack = backGround.shinyCashStack;
                gameManager.totalCashStack++;
                gameManager.achievments[(int)AchievmentType.CashStack].Refresh();
                break;
            case SkillType.HandOfMidas:
                gameManager.handOfMidas = number;
                backGround.currentMoney = backGround.shinyMoneyPrefab;
                backGround.currentTapPrefab = backGround.superTapPrefab;
                gameManager.totalHandOfMidas++;
                gameManager.achievments[(int)AchievmentType.HandOfMidas].Refresh();
                break;
        }

        executionTimer = timeOfExecution;
        finishedExecution = false;
    }

    /// <summary>
    /// Taps number times a second, through the player's tap and the background's money.
    /// </summary>
    void AutoTap()
    {
        GameManager gameManager = GameManager.Instance;
        gameManager.autoTapTimer += Time.deltaTime;
        while (gameManager.autoTapTimer >= 1f / number)
        {
            gameManager.autoTapTimer -= 1f / number;
            if (gameManager.player.TapScreen())
            {
                Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(1f, 3f), 0);
                gameManager.backGround.GetComponent<BackGround>().GenerateMoney(position, true);
            }
        }
    }

    /// <summary>
    /// revert takes back the numbers the effect changed and starts the cooldown; the looks and the
    /// rocket boy's flag go back either way.
    /// </summary>
    void EndExecution(bool revert)
    {
        GameManager gameManager = GameManager.Instance;
        BackGround backGround = gameManager.backGround.GetComponent<BackGround>();
        switch (type)
        {
            case SkillType.BusinessSuperCharged:
                if (revert)
                {
                    for (int i = 0; i < gameManager.buildings.Count; i++)
                    {
                        gameManager.buildings[i].period *= number;
                        gameManager.buildings[i].timer *= number;
                    }
                }
                if (gameObject == gameManager.rocketBoySkill)
                {
                    gameManager.rbFlag = false;
                }
                Destroy(backGround.superChargerObj);
                break;
            case SkillType.CashStackChance:
                if (revert)
                {
                    gameManager.player.cashStackChance /= number;
                }
                backGround.currentCashStack = backGround.cashStackPrefab;
                break;
            case SkillType.HandOfMidas:
                gameManager.handOfMidas = 1;
                backGround.currentMoney = backGround.moneyPrefab;
                backGround.currentTapPrefab = backGround.tapPrefab;
                break;
        }

        executionTimer = 0;
        if (revert)
        {
            timer = coolDown;
        }
        finishedExecution = true;
    }
}
