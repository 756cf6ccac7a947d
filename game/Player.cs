using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Per-tap income source: holds the upgrade level and the cost and income curves, and refreshes its
/// upgrade row UI every 0.05 seconds.
/// </summary>
public class Player : MonoBehaviour
{
	public string myName;
	public float profitMultiplier = 0;
	public int level = 0;
	public float cashStackChance;
	public Button upgradeButton;
	public Text nameText;
	public Text upgradeCostText;
	public Text incomeText;
	public Text incomeText2;
	public Text levelText;
	public Text upgradeLabelText;
	public Image iconImage;
	public Image upgradeButtonImg;
	public double baseIncomeDefault;
	public double baseIncome = 0;
	public double baseCostDefault;
	public double baseCost = 0;
	public float multDefault;
	public float mult = 0;
	public Sprite icon;
	public Sprite upgradeOnImg;
	public Sprite upgradeOffImg;
	public Dropdown playerDropDown;
	public float profitMultCard;
	public int totalCashStackReceived = 0;
	public int totalTapUpgrades = 0;
	public double totalTaps = 0;
	public double incomeMultDefault;
	public double incomeMult;


	#region GettersNSetters
	/// <summary>
	/// The get* methods return storage key names, not values; changing a string orphans whatever
	/// was saved under the old key.
	/// </summary>
	public string getProfitMultiplier()
	{
		return "playerProfitMultiplier";
	}

	public double moneyPertap
	{
		get
		{

			//player levels 1 to 21:
			if (level > 0 && level <= 21)
			{
				// Income is linear up to level 21: level 5 gives 5 x baseIncome x the product of
				// all multipliers.
				return (level * baseIncome * profitMultiplier * profitMultCard * GameManager.Instance.doubleProfit * GameManager.Instance.fatCatMult);
			}
			//faster income growth after level 21
			return ((21 * baseIncome * profitMultiplier * profitMultCard * GameManager.Instance.doubleProfit * GameManager.Instance.fatCatMult) * Math.Pow(incomeMult, level - 21));
		}
	}
	public string getlevel()
	{
		return "playerLevel";
	}

	public double cashStackMoney
	{
		get
		{
			// A cash stack pays ten taps' worth and ignores handOfMidas, which only applies to
			// normal taps.
			return (moneyPertap * 10);
		}
	}
	public string getBaseIncome()
	{
		return "playerBaseIncome";
	}
	public string getBaseCost()
	{
		return "playerBaseCost";
	}
	public string getMult()
	{
		return "playerMult";
	}


	public string getTotalCashStackReceived()
	{
		return "totalCashStackReceived";
	}
	public string getTotalTapUpgrades()
	{
		return "totalTapUpgrades";
	}
	public string getTotalTaps()
	{
		return "totalTaps";
	}

	public string getIncomeMult() {
		return "incomeMult";
	}
	#endregion

	#region Unity Functions
	//The monobehaviours' functions

	void Start()
	{
		// Setup is polled every 0.05 seconds instead of being driven by events, so every label and
		// button state follows money changes within one tick.
		InvokeRepeating("Setup", 0.0f, 0.05f);
	}

	void Update()
	{

	}
	#endregion

	/// <summary>
	/// function to register a tap on screen
	/// </summary>
	public bool TapScreen() {
		// Counted before the stack roll, so taps that pay a cash stack also count.
		totalTaps++;
		if (GameManager.Instance.whiteFingerTab != null)
		{
			Destroy(GameManager.Instance.whiteFingerTab);
		}
		GameManager.Instance.achievments[(int)AchievmentType.Tap].Refresh();
		// Only one payout per tap: either the stack or the normal tap income, never both. The
		// return value tells the caller whether to spawn normal tap effects.
		bool result=GiveStack();
		if (!result)
		{
				GameManager.Instance.AddValueTotalMoney(moneyPertap * GameManager.Instance.handOfMidas);
				return true;	
		}
		return false;	
	}
	/// <summary>
	/// Some times touching the the screen gives a cash stack
	/// </summary>
	public bool GiveStack()
	{
		// Range with ints excludes the upper bound, so this is 1 to 100; cashStackChance acts as a
		// percentage and 0 never triggers.
		int randomInt = UnityEngine.Random.Range(1, 101);
		if (randomInt <= cashStackChance)
		{
			GameManager.Instance.AddValueTotalMoney(cashStackMoney);
			totalCashStackReceived++;
			GameManager.Instance.backGround.GetComponent<BackGround>().GenerateCashStack();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the cost of upgrading the player
	/// </summary>
	/// <returns>The cost as a double</returns>
	public double GetUpgradeCost()
	{
		//the cost of the first 11 levels grows by one per level
		if (level > 0 && level <= 11)
		{
			// Levels 1 to 11 cost baseCost, baseCost+1, ... baseCost+10.
			return (baseCost + level - 1);
		}
		//this code works for levels above 11
		else
		{
			// Level 12 costs (baseCost+10) x mult and grows geometrically after that; at level 11
			// both branches give baseCost+10, so the curve is continuous.
			return ((baseCost + 10) * Math.Pow(mult, (level - 11)));
		}

	}

	/// <summary>
	/// Refreshes the player's UI with the Player's init data
	/// </summary>
	#region Setup
	public void Setup()
	{
		nameText.text = myName;

		incomeText.text = "ﻚﯿﻠﻛ / ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(moneyPertap * GameManager.Instance.handOfMidas);
		incomeText2.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(moneyPertap * GameManager.Instance.handOfMidas);
		levelText.text = level.ToString() + " : ﺢﻄﺳ";
		iconImage.sprite = icon;

		// Dropdown index picks the buy amount: 0 = 1, 1 = 10, 2 = 100, 3 = as many as affordable;
		// keep in step with FastBuyValue.
		switch (playerDropDown.value)
		{
			case 0:
				//upgrade 1 player
				upgradeLabelText.text = "ﺎﻘﺗﺭﺍ";
				double upgradeCost = GetUpgradeCost();
				//not enough money for the upgrade cost disables the upgrade button
				if (upgradeCost > GameManager.Instance.totalMoney)
				{
					upgradeButton.interactable = false;
					upgradeButtonImg.sprite = upgradeOffImg;

				}
				//else the upgrade button becomes active again
				else
				{
					upgradeButton.interactable = true;
					upgradeButtonImg.sprite = upgradeOnImg;
				}
				upgradeCostText.text = GameManager.Instance.TextNumber(upgradeCost);
				break;

			case 1:
				//upgrade 10 player
				upgradeLabelText.text = "10 x ﺎﻘﺗﺭﺍ";
				//upgrade cost is the aproximate cost of upgrading 10 times
				double upgradeCost10 = GetUpgradeCostValue(10);
				//not enough money for the upgrade cost disables the upgrade button
				if (upgradeCost10 > GameManager.Instance.totalMoney)
				{
					upgradeButton.interactable = false;
					upgradeButtonImg.sprite = upgradeOffImg;

				}
				//else the upgrade button becomes active again
				else
				{
					upgradeButton.interactable = true;
					upgradeButtonImg.sprite = upgradeOnImg;
				}
				upgradeCostText.text = GameManager.Instance.TextNumber(upgradeCost10);
				break;
			case 2:
				//upgrade 100 player
				upgradeLabelText.text = "100 x ﺎﻘﺗﺭﺍ";
				//upgrade cost is the aproximate cost of upgrading 100 times
				double upgradeCost100 = GetUpgradeCostValue(100);
				//not enough money for the upgrade cost disables the upgrade button
				if (upgradeCost100 > GameManager.Instance.totalMoney)
				{
					upgradeButton.interactable = false;
					upgradeButtonImg.sprite = upgradeOffImg;

				}
				//else the upgrade button becomes active again
				else
				{
					upgradeButton.interactable = true;
					upgradeButtonImg.sprite = upgradeOnImg;
				}
				upgradeCostText.text = GameManager.Instance.TextNumber(upgradeCost100);
				break;
			case 3:
				int fastBuyValue = FastBuyValue();
				// In max mode the button is off only when not even one level is affordable.
				if (fastBuyValue == 0)
				{
					upgradeButton.interactable = false;
					upgradeButtonImg.sprite = upgradeOffImg;

				}
				//else the upgrade button becomes active again
				else
				{
					upgradeButton.interactable = true;
					upgradeButtonImg.sprite = upgradeOnImg;
				}
				upgradeLabelText.text = fastBuyValue.ToString() + " x ﺎﻘﺗﺭﺍ";
				// FastBuyValue is evaluated twice here; both calls see the same money within this
				// frame.
				upgradeCostText.text = GameManager.Instance.TextNumber(GetUpgradeCostValue(FastBuyValue()));
				break;
		}
	}
	#endregion

	/// <summary>
	/// Called by button upgrade
	/// Upgrades the player
	/// </summary>
	public void UpgradePlayer()
	{
		// Buys level by level and rechecks money each time, so a 10 or 100 purchase stops charging
		// once money runs out and buys only what is affordable.
		int levels = FastBuyValue();
		for (int i = 0; i < levels; i++)
		{
			if (GameManager.Instance.totalMoney >= GetUpgradeCost())
			{
				// Cost is read again after the check but before level++, so it is charged at the
				// current level.
				GameManager.Instance.SubValueTotalMoney(GetUpgradeCost());
				level++;
				AudioManager.Instance.Play("purchase");
				totalTapUpgrades++;
				// The first upgrade completes the tutorial step and removes its pointer object.
				if (GameManager.Instance.WFPlayerUpgradeButton != null)
				{
					GameManager.Instance.tutorial.playerUpgradeBool = true;
					Destroy(GameManager.Instance.WFPlayerUpgradeButton);
				}

			}

			else
			{
				Debug.Log("Not Enough Money");
			}
		}

	}

	/// <summary>
	/// Returns the aproximate cost of the player upgrade for a given number of levels
	/// </summary>
	/// <param name="levels">number of how many times to upgrade</param>
	/// <returns>returns the aproximate cost of the player upgrade for a given number of levels</returns>
	public double GetUpgradeCostValue(int levels)
	{
		double price = GetUpgradeCost();
		double upgradeAmounts = price;
		// The first level uses GetUpgradeCost; the rest follow the same piecewise curve at each
		// later level. For levels = 1 the loop does not run.
		for (int i = level + 1; i < level + levels; i++)
		{
			price = i <= 11 ? baseCost + i - 1 : (baseCost + 10) * GameManager.Instance.HelpPowDouble(mult, i - 11);
			upgradeAmounts += price;
		}
		return upgradeAmounts;

	}

	/// <summary>
	/// Returns the number of levels an upgrade can be applied automatically with
	/// </summary>
	/// <returns> Number of levels </returns>
	public int FastBuyValue()
	{
		switch (playerDropDown.value)
		{
			case 0:
				return 1;					
			case 1:
				return 10;					
			case 2:
				return 100;					
			case 3:
				double sum = GetUpgradeCost();
				int bought = 0;
				bool affordable = true;
				double lastValue = sum;
				int lvl = level + 1;
				while (affordable)
				{
					// Counts levels while the running sum stays below money; sum starts as the
					// next level's cost, so bought is the number of extra terms added.
					if (sum < GameManager.Instance.totalMoney) {
						lastValue = lvl <= 11 ? baseCost + lvl - 1 : (baseCost + 10) * GameManager.Instance.HelpPowDouble(mult, lvl - 11);
						lvl++;
						sum += lastValue;
						bought++;
					}
					else
					{
						affordable = false;
					}
				}
				return bought;
			default:
				return 0;
		}
	}
	/// <summary>
	/// changes the name of the player by a keyboard
	/// </summary>
	public void ChangeName()
	{
		// The keyboard is opened, but its text is not read here.
		TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, true);
	}
}
