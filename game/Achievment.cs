/*
 * Tracks one achievement through five stages, each with a goal and a diamond reward. Refresh reads
 * the matching counter from GameManager into reachedNumber and calls CheckStageIncrease. That
 * method moves stage forward when the goal is met, updates the progress text and sets
 * currentReward for the next uncollected stage. stage counts stages reached and currentStage
 * counts stages collected; CollectReward advances currentStage and grants diamonds, and the button
 * stays enabled while currentStage is behind stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievment : MonoBehaviour 
{
	public int stage;
	public int currentReward;
	public int currentStage;
	public int id;
	public double reachedNumber;
	public double[] goal;
	public int[] reward;
	public AchievmentType type;
	public GameObject[] starEnabled;
	public GameObject[] starDisabled;
	public Button collectButton; 
	public Sprite collectOnImg;
	public Sprite collectOffImg;
	public Image CollectImg;
	public Text numberText;
	public Text rewardText;



	/// <summary>
	/// The three getters differ only by prefix, and each appends id so every achievement gets its
	/// own keys.
	/// </summary>
	public string getStage()
	{
		return "achievmentStage" + id;
	}

	public string getCurrentReward()
	{
		return "achievmentCurrentReward" + id;
	}

	public string getCurrentStage()
	{
		return "achievmentCurrentStage" + id;
	}

	// Use this for initialization
	void Start () 
    {
		collectButton.onClick.AddListener (CollectReward);

		for (int i = 0; i < reward.Length; i++) {
			// Replaces any rewards set in the inspector with 5, 10, 15 and so on; with five
			// entries the rewards are 5, 10, 15, 20 and 25.
			reward [i] = i*5 + 5;}
	}

	public void Refresh ()
	{
		switch(type)
		{
		case AchievmentType.Tap:
			reachedNumber = GameManager.Instance.player.totalTaps;
			CheckStageIncrease ();
			break;
		case AchievmentType.NetWorth:
				reachedNumber = GameManager.Instance.MaxNetWorth;
				CheckStageIncrease ();
			break;
		case AchievmentType.BPPs:
				reachedNumber = GameManager.Instance.maxBPPS;
				CheckStageIncrease ();
			break;
		case AchievmentType.RocketBoy:
				reachedNumber = GameManager.Instance.totalRocketBoys;
				CheckStageIncrease ();
			break;
		case AchievmentType.QuickCash:
				reachedNumber = GameManager.Instance.totalQuickCash;
				CheckStageIncrease ();
			break;
		case AchievmentType.BusinessSuperCharged:
				reachedNumber = GameManager.Instance.totalBusinessSuperCharged;
				CheckStageIncrease ();
			break;
		case AchievmentType.AutoTap:
				reachedNumber = GameManager.Instance.totalAutoTap;
				CheckStageIncrease ();
			break;
		case AchievmentType.CashStack:
				reachedNumber = GameManager.Instance.totalCashStack;
				CheckStageIncrease ();
			break;
		case AchievmentType.HandOfMidas:
				reachedNumber = GameManager.Instance.totalHandOfMidas;
				CheckStageIncrease ();
			break;
		case AchievmentType.TechCard:
				reachedNumber = GameManager.Instance.techCardPanelManager.getNumberCards();
				CheckStageIncrease ();
			break;
        case AchievmentType.PrestigeBonus:
            reachedNumber = GameManager.Instance.lastPrestigeBonus;
            CheckStageIncrease();
            break;			
		}
	}

	public void SetupButton()
	{

		if (currentStage < stage) {
			collectButton.interactable = true;
			CollectImg.sprite = collectOnImg;
			rewardText.text = currentReward.ToString ();

		} else {
			collectButton.interactable = false;
			CollectImg.sprite = collectOffImg;
			if (stage == 5) {
				rewardText.text = 0.ToString (); 
			} else {
				rewardText.text = currentReward.ToString (); 
			}

		}
	}
	public void CollectReward()
	{
		currentStage++;
		GameManager.Instance.AddValueDiamonds (currentReward);
		// A currentStage of 5 means every stage has been collected, so the reward becomes 0
		// instead of being read from reward[5].
		if (currentStage == 5) {
			currentReward = 0;
		} else {
			currentReward = reward [currentStage];
		}

        SetupStars ();
		SetupButton ();

	}
		
	public void CheckStageIncrease ()
	{
		if (stage == 5) {
			numberText.text = " ﻩﺪﺷ ﻞﻣﺎﮐ";
		} else {
		

			// At most one stage is gained per call, so with goals 10 and 100 and a reachedNumber
			// of 150, stage reaches 2 only after two calls.
			if (reachedNumber >= goal [stage]){
					stage++;	
			}
			if (stage == 5) {
				numberText.text = " ﻩﺪﺷ ﻞﻣﺎﮐ";
			} else {
				numberText.text = GameManager.Instance.TextNumber (reachedNumber) + "/" + GameManager.Instance.TextNumber (goal [stage]);

			}
				

		}
		// The reward offered is the one for the oldest uncollected stage, indexed by currentStage.
		if (stage > currentStage) {
			currentReward = reward [currentStage];
		} else {
			currentReward = 0;
		}
		SetupStars ();
		SetupButton ();
	}

	public void SetupStars()
	{
		// Only turns stars on up to currentStage; nothing here turns a star back off.
		for (int i = 0; i < currentStage; i++) {
			starDisabled [i].SetActive (false);
			starEnabled [i].SetActive (true);
		}
	}

}
