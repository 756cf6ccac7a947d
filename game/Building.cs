/*
 * Holds one building's stats and derives its income, upgrade cost and collection timing from them.
 * The key getters build storage keys by appending id to a fixed prefix. getIncome and
 * getUpgradeCost combine the building's fields with multipliers from GameManager.Instance.
 * CheckPeriod and NotificationTimer count down by Time.deltaTime on each call. ReachedNewState
 * applies milestone bonuses to period, timer and baseIncome, then registers the building with the
 * background.
 */
using UnityEngine;

[System.Serializable]
public class Building{

    /// <summary>
    /// Multiplied into getUpgradeCost together with reduceCostCard, so a value of 0.9 cuts every
    /// upgrade by ten percent.
    /// </summary>
    public double upgradeCostReduce;
	public bool autocollect;
	public bool isReadyToCollect;
    public string name;
	public int id;
	public Sprite icon;
	public int level;
	
	public double baseIncomeDefault; 
	public double baseIncome; //income of the factorie 
	public double baseCostDefault; // cost required to upgrade the factorie
	public double baseCost; 

	public float multDefault; // multipler of the cost of upgrade exponentialy
	public float mult;

	public double periodDefault; // Time it takes to collect income
	public double period; 

	public float profitMult;
	[HideInInspector]
	public float profitMultCard = 1;
	
	public float globalProfitMult;
    [HideInInspector]
    public float reduceCostCard = 1;
    
	public double timer; // Timer remaining
    public int ReachedLevel;
    [HideInInspector]
    public bool reachedNewState;
    [HideInInspector]
    public string newStatePrize;
    [HideInInspector]
    public double notificationTimer;
    
    public GameObject collectSign;
    public GameObject collectSignButton;

    /// <summary>
    /// Every key ends in id, so two buildings sharing an id would share keys; id 3 gives
    /// buildingLevel3.
    /// </summary>
    public string getBuildingLevel() {
        return "buildingLevel" + id;
    }

    public string getBaseIncome() {
        return "buildingBaseIncome" + id;
    }

    public string getBaseCost() {
        return "buildingBaseCost" + id;
    }

    public string getMultString(){
        return "buildingMult" + id;
    }

    public string getPeriod() {
        return "buildingPeriod" + id;
    }

    public string getProfitMult() {
        return "buildingProfitMult" + id;
    }

    public string getGlobalProfitMult() {
        return "globalProfitMult" + id;
    }

    public string getUpgradeCostReduce()
    {
        return "buildingUpgradeCostReduce" + id;
    }

    public string getAutoColect() {
        return "buildingAutoCollect" + id;
    }

    string getIsReadyToCollect() {
		return "buildingIsReadyToCollect" + id;
	}

    public string getTimer() {
        return "buildingTimer" + id;
    }
    public string getReachedLevel()
    {
        return "buildingReachedLevel" + id;
    }


    public double getIncome() {
        // This is a product of seven factors, so level 0 or any zero multiplier gives zero income;
        // baseIncome 2 at level 5 with all multipliers at 1 yields 10.
        return profitMult * globalProfitMult * baseIncome * level * GameManager.Instance.doubleProfit * profitMultCard * GameManager.Instance.fatCatMult;
    }
   
    public double getUpgradeCost()
    {
        // Cost grows geometrically with level: baseCost 100, mult 1.1 and level 2 give 121 before
        // the reductions are applied.
        return baseCost * System.Math.Pow(mult, level) * upgradeCostReduce * reduceCostCard;
     }
    
    /// <summary>
    /// The timer is clamped at zero so the equality test can match; the method then keeps returning
    /// true until something else refills the timer.
    /// </summary>
    public bool CheckPeriod() {
        if (timer > 0) {
            timer -= Time.deltaTime;
        }
        if (timer < 0) {
            timer = 0;
        }

        if (timer == 0) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Only the exact levels listed here grant a bonus. Any other level just updates ReachedLevel
    /// and re-registers the building, and it leaves newStatePrize unchanged.
    /// </summary>
    public void ReachedNewState(int level)
    {
        ReachedLevel = level;
        if (level != 1)
        {
            BuildingStateImproveNotification();            
        }
        switch (level)
        {
            case 1:
                break;
            case 10:
                newStatePrize = StringPrize(false, name, 200);
                // Halving timer along with period keeps the remaining wait proportional: period 4
                // and timer 3 become 2 and 1.5.
                period /= 2;
                timer  /= 2;
                break;
            case 25:
                newStatePrize = StringPrize(false, name, 200);
                period /= 2;
                timer /= 2;
                break;
            case 50:
                newStatePrize = StringPrize(false, name, 200);
                period /= 2; 
                timer /= 2;
                break;
            case 100:
                if (id == 9)
                {
                    newStatePrize = StringPrize(true, name, 200);
                    baseIncome *= 2;
                }
                else
                {
                    newStatePrize = StringPrize(true, name, 500);
                    baseIncome *= 5;
                }
                break;
            case 200:
                newStatePrize = StringPrize(false, name, 200);
                period /= 2;
                timer /= 2;
                break;
            case 300:
                newStatePrize = StringPrize(false, name, 200);
                period /= 2;
                timer /= 2;
                break;
            case 400:
                // Levels 400 and 500 apply opposite parity rules, so every id ends up with a
                // combined x12 from the two.
                if (id % 2 == 0)
                {
                    newStatePrize = StringPrize(true, name, 300);
                    baseIncome *= 3;
                }
                else
                {
                    newStatePrize = StringPrize(true, name, 400);
                    baseIncome *= 4;
                }
                break;
            case 500:
                if (id % 2 == 1)
                {
                    newStatePrize = StringPrize(true, name, 300);
                    baseIncome *= 3;
                }
                else
                {
                    newStatePrize = StringPrize(true, name, 400);
                    baseIncome *= 4;
                }
                break;
            case 600:
                // At this milestone ids 0 and 9 halve their period, id 3 quarters it, and all
                // other ids divide it by three.
                if (id == 0 || id == 9) {
                    newStatePrize = StringPrize(false, name, 200);
                    period /= 2;
                    timer /= 2;
                } else if (id == 3) {
                    newStatePrize = StringPrize(false, name, 400);
                    period /= 4;
                    timer /= 4;
                }
                else
                {
                    newStatePrize = StringPrize(false, name, 300);
                    period /= 3;
                    timer /= 3;
                }
                break;
            case 1200:
                newStatePrize = StringPrize(false, name, 1000);
                baseIncome *= 10;
                break;
        }
        // This runs for every level passed in, including level 1 and the levels that grant no
        // bonus.
        GameManager.Instance.backGround.GetComponent<BackGround>().AddBuilding(this);
    }

    public double GetUpgradeCost(int levels)
    {
        // When HelpPowDouble(mult, levels) is mult raised to levels, this is the geometric sum of
        // the next levels upgrades: a cost of 100, mult 1.1 and two levels give 100 + 110 = 210.
        return getUpgradeCost() * (1 - GameManager.Instance.HelpPowDouble(mult, levels)) / (1-mult);
    }
    public void BuildingStateImproveNotification() {
        // NotificationTimer counts this down, keeping reachedNewState true for about three
        // seconds.
        notificationTimer = 3;
    }
    /// <summary>
    /// reachedNewState mirrors whether time is left, and the clamp at zero lets it switch back off.
    /// </summary>
    public void NotificationTimer() {
        if (notificationTimer > 0) {
            notificationTimer -= Time.deltaTime;
        }

        if (notificationTimer < 0) {
            notificationTimer = 0;
        }

        if (notificationTimer == 0)
        {
            reachedNewState = false;
        }
        else
        {
            reachedNewState = true;
        }
    }

    /// <summary>
    /// type selects between the two fixed suffixes, and the result reads as number%, then name,
    /// then the suffix; the name parameter hides the field of the same name.
    /// </summary>
    public string StringPrize(bool type, string name, int number)
    {
        if (!type)
        {
            return number.ToString() + "% + " + name + " ﺖﻋﺮﺳ";
        }
        else
        {
            return number.ToString() + "% + " + name + " ﺩﻮﺳ";
        }
    }
}
