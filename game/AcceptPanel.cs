/*
 * Confirmation dialog for spending diamonds on either a single card or a card pack. Setup or
 * SetupBoostCard fills in the title and message and records buyType. The yes button then checks
 * GameManager.Instance.diamonds against the recorded cost. It either sends the purchase to
 * GameManager or opens the not-enough-diamonds panel, and it hides the dialog in both cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcceptPanel : MonoBehaviour {

	public Text topicText;
	public Text disscusionText;
	public Button yes;
	public Button no;
	public GameObject go;
	public GameObject notEnoughMoneyPanel;
	[Multiline]
	public string disscussionTextTechCard;

    private AcceptBuyType buyType;
	private Card card;
	private int costPack;


	void Start () {
		yes.onClick.AddListener (yesButton);
		no.onClick.AddListener (noButton);
	}

	void Update () {

	}

	public void Setup(Card currentCard)
	{
		card = currentCard;
		 // A level below 1 gets the buy wording and any other level gets the upgrade wording; both
		 // branches set oneCard, so only the text differs.
		 if(card.level<1)
		 {
		topicText.text = "ﺕﺭﺎﻛ ﺪﯾﺮﺧ";
		disscusionText.text ="؟ ﺪﯾﺮﺧ ﯽﻣ ﺱﺎﻤﻟﺍ "+ card.cost+" ﺖﺧﺍﺩﺮﭘ ىﺍﺯﺍ ﻪﺑ ﺪﯾﺪﺟ ﺕﺭﺎﻛ ﻚﯾ";
			buyType = AcceptBuyType.oneCard;
		 }
		else
		{
		topicText.text = "ﺕﺭﺎﮐ ﺎﻘﺗﺭﺍ";
		disscusionText.text ="؟ ﺪﯿﻫﺪﯿﻣ ﺎﻘﺗﺭﺍ ﺱﺎﻤﻟﺍ "+ card.cost+ " ﺖﺧﺍﺩﺮﭘ ﯼﺍﺯﺍ ﻪﺑ ﺍﺭ ﺕﺭﺎﮐ";
			buyType = AcceptBuyType.oneCard;
		}
		
	}
    public void SetupBoostCard(int cost)
    {
            topicText.text = "ﺕﺭﺎﻛ ﻪﺘﺴﺑ";
            // The cost number goes in front of the message text set in the inspector.
            disscusionText.text = cost + disscussionTextTechCard;
            buyType = AcceptBuyType.pack;
            costPack = cost;
    }

	void yesButton()
	{

		AudioManager.Instance.Play ("openMenu");
		if (buyType == AcceptBuyType.oneCard) {
			if (GameManager.Instance.diamonds >= card.cost) {
				GameManager.Instance.cardBuyButtonPreesed (card);
			} else {
				NotEnoughMoney (card.cost);
			}
		}else if (buyType == AcceptBuyType.pack) {
			if (GameManager.Instance.diamonds >= costPack) {
				GameManager.Instance.cardPackBuyButtonPreesed (costPack);
			} else {
				NotEnoughMoney (costPack);
			}
		}
			// Runs after either branch, so the dialog closes even when the player did not have
			// enough diamonds.
			cancle ();
	}
	void noButton()
	{

		AudioManager.Instance.Play ("openMenu");
		cancle ();
	}

	public void cancle()
	{
		go.SetActive (false);
	}

	private void NotEnoughMoney(int cost)
	{
		Debug.Log ("Not Enough Dimonds");
		GameManager.Instance.panelManager.OpenNotEnoughtDimondsPanel (cost);
	}
}
