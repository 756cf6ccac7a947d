/*
 * Holds one purchasable ability as serializable data and applies its effect to the shared
 * GameManager state. setFlags turns the skillType and buildingType enums into indexes into
 * GameManager.Instance.skills and buildings. Use and setTalentDisscusion both call setFlags first,
 * so those indexes match the current enum values before any list is read. Use then multiplies or
 * sets a field on the chosen building, raises a skill level, or scales the player's tap multiplier
 * by x.
 */
using UnityEngine;
[System.Serializable]
public class Ability {
	public int id;
	[HideInInspector]
	public string name;
	[HideInInspector]
	public string discussion;
	[HideInInspector]
	public Sprite icon;
	public double cost;
	private Skill skill; 
	private Building building ;
	/// <summary>
	/// Factor applied by Use: it is multiplied into the target value for ReduceCost, UpgradeProfit,
	/// UpgradeAllProfit and UpgradeTapProfit, and ignored by UpgradeSkill and AutoCollect.
	/// </summary>
	public float x ;
	[HideInInspector]
	public int skillFlag;
	[HideInInspector]
	public int buildingFlag;
	public AbilityType abilityType;
	public SkillType skillType ;
	public BuildingType buildingType; 
	public bool isUsed;


    /// <summary>
    /// Appending id gives each ability its own key, so id 3 yields "abilityIsUsed3".
    /// </summary>
    public string getIsUsed()
    {
        return "abilityIsUsed" + id;
    }
	
	void Start () {
		
	}

	/// <summary>
	/// An enum value with no case here leaves the flag at its previous value, which is 0 by
	/// default, so such an ability points at index 0 of the list.
	/// </summary>
	public void setFlags()
	{
		switch (skillType)
		{
		case SkillType.QuickCash:
			skillFlag = 0;
			break;
		case SkillType.BusinessSuperCharged:
			skillFlag = 1;
			break;
		case SkillType.AutoTap:
			skillFlag = 2;
			break;
		case SkillType.CashStackChance:
			skillFlag = 3;
			break;
		case SkillType.HandOfMidas:
			skillFlag = 4;
			break;
			
		}	
		switch (buildingType)
		{
		case BuildingType.Restaurant:
			buildingFlag = 0;
			break;
		case BuildingType.Entertainment:
			buildingFlag = 1;
			break;
		case BuildingType.PostOffice:
			buildingFlag = 2;
			break;
		case BuildingType.PowerPlant:
			buildingFlag = 3;
			break;
		case BuildingType.Hotel:
			buildingFlag = 4;
			break;
		case BuildingType.DepartmentStore:
			buildingFlag= 5;
			break;
		case BuildingType.Armory:
			buildingFlag =6;
			break;
		case BuildingType.ThemePark:
			buildingFlag = 7;
			break;
		case BuildingType.Bank:
			buildingFlag =8;
			break;
		case BuildingType.MediaCenter:
			buildingFlag = 9;
			break;
		}

 }

	public void Use()
	{
		setFlags();
		switch (abilityType)
		{
		case AbilityType.ReduceCost:
			// Multiplying compounds with earlier uses: two uses with x = 0.5 leave
			// upgradeCostReduce at a quarter of its starting value.
			GameManager.Instance.buildings[buildingFlag].upgradeCostReduce *=x;
			break;
		case AbilityType.UpgradeSkill:
			GameManager.Instance.skills[skillFlag].level++;
			break;
		case AbilityType.UpgradeProfit:
			GameManager.Instance.buildings[buildingFlag].globalProfitMult*=x;
			break;
		case AbilityType.UpgradeAllProfit:
			UpgradeAllProfit(x);
			break;
		case AbilityType.UpgradeTapProfit:
			GameManager.Instance.player.profitMultiplier*=x;
			break;
		case AbilityType.AutoCollect:
			GameManager.Instance.buildings[buildingFlag].autocollect=true;
			break;
		}
	}

	/// <summary>
	/// Scales every building in the list by the same factor, so with x = 2 each building's
	/// globalProfitMult doubles.
	/// </summary>
	public void UpgradeAllProfit(float x)
	{
		for(int i=0; i<GameManager.Instance.buildings.Count;i++)
		{
			GameManager.Instance.buildings[i].globalProfitMult *=x;
		}

	}

	public void UpgradeTabProfit(float x)
	{
		
	}

	/// <summary>
	/// A card's talent gets the phrases of the ability rows; CardInfo shows its multiplier beside
	/// them.
	/// </summary>
	public void setTalentDisscusion()
	{
		setFlags();
		// Only the profit and cost types write a phrase; UpgradeSkill and AutoCollect leave
		// discussion as it was.
		switch (abilityType)
		{
		case AbilityType.UpgradeProfit:
			discussion = GameManager.Instance.buildings [buildingFlag].name + " ﺪﻣﺁﺭﺩ";
			break;
		case AbilityType.UpgradeAllProfit:
			discussion = "ﺎﻫ ﺪﻣﺁﺭﺩ ﻪﻤﻫ";
			break;
		case AbilityType.UpgradeTapProfit:
			discussion = "ﻥﺩﺮﻛ ﭗﺗ ﺪﻣﺁﺭﺩ";
			break;
		case AbilityType.ReduceCost:
			discussion = GameManager.Instance.buildings [buildingFlag].name + " ﺎﻘﺗﺭﺍ ﺖﻤﯿﻗ";
			break;
		case AbilityType.ReduceAllCost:
			discussion = "ﺖﻤﯿﻗ ﺶﻫﺎﻛ";
			break;
		}
	}

}
