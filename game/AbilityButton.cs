/*
 * Drives one row of the ability shop UI: it shows an Ability's cost, name, text and icon, and
 * passes purchases on to GameManager. Setup stores the ability, and Start then re-runs Setup on it
 * every half second, so affordability and labels follow totalMoney as it changes.
 * SetAbilityNameAndDisscusionAndIcon rewrites the ability's own name, discussion and icon fields,
 * and Setup then copies them into the Text and Image components, so the display strings are
 * rebuilt on every refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class AbilityButton : MonoBehaviour {

	public Button buyButton;
	public Text discussion;
	public Text cost;
	public Image icon;
	public Image buyImg;
	public Sprite buyOffImg;
	public Sprite buyOnImg; 
	public Sprite UnlockSkillImg;
	public GameObject upgradeImg;
	public Sprite[] sprites;

	private Ability ability;
	public Text myName;

	void Start () {	
		buyButton.onClick.AddListener (BuyAbility);
		// The first call happens with no delay and reuses the stored ability, so Setup must have
		// received an ability before this component starts.
		InvokeRepeating("Main",0, 0.5f);
		
	}


	void Update () {
		
	}

	void Main()
	{
		Setup (ability);
	}

	public void Setup (Ability currentAbility)
	{
		ability = currentAbility;

		cost.text =GameManager.Instance.TextNumber( currentAbility.cost);
		
		// see if the player doesn't have enough money, then dissable the buy button
		if(currentAbility.cost > GameManager.Instance.totalMoney)
		{
			buyButton.interactable = false;
			buyImg.sprite = buyOffImg;
		}
		// else player can buy this levelUp and enable the button
		else
		{
			buyButton.interactable = true;
			buyImg.sprite = buyOnImg;
		}
		// Runs after the affordability check so that the UpgradeSkill branch can swap the buy
		// sprite for UnlockSkillImg.
		SetAbilityNameAndDisscusionAndIcon ();
		icon.sprite = ability.icon;
		myName.text = ability.name;
		discussion.text = ability.discussion;
		

	}



	public void BuyAbility()
    {
        // Sends whichever ability Setup last stored. The button is only clickable while cost is no
        // more than totalMoney, as set in Setup.
        GameManager.Instance.BuyAbilityButtonPressed(ability);
		AudioManager.Instance.Play("purchase");

    }

	void SetAbilityNameAndDisscusionAndIcon()
	{
		ability.setFlags();
		if (ability.abilityType == AbilityType.UpgradeProfit) {
			ability.name = GameManager.Instance.buildings [ability.buildingFlag].name + " ﺪﻣﺁﺭﺩ ﺎﻘﺗﺭﺍ";
			ability.discussion = ability.x.ToString () + " x " + GameManager.Instance.buildings [ability.buildingFlag].name + " ﺪﻣﺁﺭﺩ";
			ability.icon = GameManager.Instance.buildings [ability.buildingFlag].icon;
			upgradeImg.SetActive (true);
		} else if (ability.abilityType == AbilityType.UpgradeAllProfit) {	
			ability.name = "ﺎﻫ ﺪﻣﺁﺭﺩ ﻪﻤﻫ ﺎﻘﺗﺭﺍ";
			ability.discussion = ability.x.ToString () + " x  ﺎﻫ ﺪﻣﺁﺭﺩ ﻪﻤﻫ";
			// Indexes 10 and 11 hold the all-profit and tap icons, while AutoCollect uses the
			// building index 0 to 9, so sprites needs at least 12 entries.
			ability.icon = sprites [10];
			upgradeImg.SetActive (false);
		} else if (ability.abilityType == AbilityType.UpgradeTapProfit) {	
			ability.name = "ﻥﺩﺮﻛ ﭗﺗ ﺪﻣﺁﺭﺩ ﺶﯾﺍﺰﻓﺍ";
			ability.discussion = ability.x.ToString () + " x  ﻥﺩﺮﻛ ﭗﺗ ﺪﻣﺁﺭﺩ";
			ability.icon = sprites [11];
			upgradeImg.SetActive (false);
		} else if (ability.abilityType == AbilityType.UpgradeSkill) {
			// A skill at level 0 is not yet owned, so the row gets the new-skill wording and, when
			// it is affordable, the unlock sprite instead of buyOnImg.
			if (GameManager.Instance.skills [ability.skillFlag].level == 0) {
				ability.name = GameManager.Instance.skills [ability.skillFlag].myName + " ﺪﯾﺪﺟ ﺕﺭﺎﻬﻣ";
				ability.discussion = "";
				upgradeImg.SetActive (false);
				if (ability.cost <= GameManager.Instance.totalMoney) {
					buyImg.sprite = UnlockSkillImg;
				}
			} else {
				ability.name = GameManager.Instance.skills [ability.skillFlag].myName + " ﺕﺭﺎﻬﻣ ﺎﻘﺗﺭﺍ";
				ability.discussion = "";
				upgradeImg.SetActive (true);
			}
			ability.icon = GameManager.Instance.skills [ability.skillFlag].icon;
		} else if (ability.abilityType == AbilityType.AutoCollect) {
			ability.name = "ﻚﯿﺗﺎﻣﻮﺗﺍ ﺖﻓﺎﯾﺭﺩ";
			ability.discussion = "ﺩﻮﺷ ﯽﻣ ﺖﻓﺎﯾﺭﺩ ﻚﯿﺗﺎﻣﻮﺗﺍ ﺭﻮﻄﺑ " + GameManager.Instance.buildings [ability.buildingFlag].name + " ﺪﻣﺁﺭﺩ";
			ability.icon = sprites [ability.buildingFlag];
			upgradeImg.SetActive (false);
		} else if (ability.abilityType == AbilityType.ReduceCost) {
			ability.name = "ﺖﻤﯿﻗ ﺶﻫﺎﻛ";
			ability.discussion = ability.x.ToString () + " x " + GameManager.Instance.buildings [ability.buildingFlag].name + " ﺎﻘﺗﺭﺍ ﺖﻤﯿﻗ";
			ability.icon = GameManager.Instance.buildings [ability.buildingFlag].icon;
			upgradeImg.SetActive (true);
		}
	}
}
