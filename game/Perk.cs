/*
 * Runs one shop entry whose PerkType sets its behaviour: buying diamonds through the store,
 * one-time social rewards, outfits paid in diamonds and then selected, and the diamond-priced
 * MakeItRain, ResetSkillCD and DoubleProfit perks. Start wires the button to Buy, and Update calls
 * Setup every frame to redraw price and button state from GameManager.Instance. The DoubleProfit
 * instance also owns the countdown that GameManager ticks each frame, shortens for time away and
 * saves. Outfit ownership lives in PlayerPrefs under one key per clothID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perk : MonoBehaviour
{
    [Multiline]
    public string descriptionString;

    public Text descriptionText;
    public Text priceText;

    public Button buyButton;
    public Text timerText;

    /// <summary>
    /// Cost in diamonds, truncated to an int when charged; ResetSkillCD recomputes it in SetPrice.
    /// </summary>
    public double price;
    public PerkType type;

    public Sprite buyOnImg;
    public Sprite buyOffImg;
    public Image buyImg;

    /// <summary>
    /// Length in seconds of one double profit purchase.
    /// </summary>
    public double doubleProfitTime;
    public GameObject activationObj;
    public GameObject buyObj;

    /// <summary>
    /// Appended to "hc" to form the store product id, so 3 becomes "hc3".
    /// </summary>
    public int diamondAmountId;

    /// <summary>
    /// Seconds of double profit left, counted down by DoubleProfitTimer; GameManager saves it and
    /// shortens it for time spent away.
    /// </summary>
    public double doubleProfitTimer = 0;

    /// <summary>
    /// Index into GameManager.clothes, and the suffix of this outfit's ownership key.
    /// </summary>
    public int clothID;

    public Sprite selectImg;
    public Text BtText;

    public GameObject iconObj;
    public Text normalText;

    /// <summary>
    /// One key per outfit, so clothID 2 is stored under clothIsPurchased2.
    /// </summary>
    string getIsPurchased()
    {
        return "clothIsPurchased" + clothID.ToString();
    }

    public string getDoubleProfitTimer()
    {
        return "doubleProfitTimer";
    }

    /// <summary>
    /// Goes to PlayerPrefs on every read and write rather than through GameManager.Save, so the
    /// DeleteAll in GameManager.Reset clears it too.
    /// </summary>
    public bool isPurchased
    {
        get { return PlayerPrefs.GetInt(getIsPurchased(), 0) == 1; }
        set { PlayerPrefs.SetInt(getIsPurchased(), (value ? 1 : 0)); }
    }


    // Use this for initialization
    void Start ()
    {
        // Outfit 0 is owned from the start, matching currentCloth's default of 0.
        if(type == PerkType.Cloth && clothID == 0)
        {
            isPurchased = true;
        }

        buyButton.onClick.AddListener(Buy);

        // A social reward already claimed removes its entry as soon as it appears.
        if (type == PerkType.Instagram && GameManager.Instance.instagram)
        {
            Destroy(gameObject);
        }

        if (type == PerkType.Telegram && GameManager.Instance.telegram)
        {
            Destroy(gameObject);
        }

        if(type == PerkType.ResetSkillCD)
        {
           
            // The reset price follows cooldowns as they run down and is refreshed every five
            // seconds, invoked by method name.
            InvokeRepeating("SetPrice", 0f, 5f);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
       
        // Redraws every frame, so price and button follow the current diamonds and timers.
        Setup();
	}

    

    public void Buy()
    {
        if (type == PerkType.BuyDiamond)
        {
            StoreManager.Instance.PurchaseItem("hc" + diamondAmountId);

        }
        else if (type == PerkType.Instagram)
        {
            // Opens the account in its app, pays 25 diamonds once and sets the saved flag that
            // removes this entry in later sessions.
            Application.OpenURL("instagram://user?username=sample.game.account");
            GameManager.Instance.AddValueDiamonds(25);
            AudioManager.Instance.Play("changeMenu");
            GameManager.Instance.instagram = true;
            Destroy(gameObject);
        }else if(type == PerkType.Telegram)
        {
            Application.OpenURL("tg://resolve?domain=samplestudiochannel");
            GameManager.Instance.AddValueDiamonds(25);
            AudioManager.Instance.Play("changeMenu");
            GameManager.Instance.telegram = true;
            Destroy(gameObject);
        }else if(type == PerkType.Cloth)
        {
            // The first press buys the outfit if diamonds cover the price. Once it is owned, a
            // press selects it, stores the choice and applies its material.
            if(!isPurchased)
            {
                if (GameManager.Instance.diamonds >= price)
                {
                    GameManager.Instance.SubValueDiamonds((int)price);
                    isPurchased = true;
                    AudioManager.Instance.Play("purchase");

                }
                else
                {
                    GameManager.Instance.panelManager.OpenNotEnoughtDimondsPanel((int)price);
                }
            }else
            {
                GameManager.Instance.currentCloth = clothID;
                GameManager.Instance.ChangeCloth(GameManager.Instance.clothes[clothID]);

            }
            

        }
        else
        {
            // The comparison uses the double price, while the charge truncates it to an int.
            if (GameManager.Instance.diamonds >= price)
            {
                GameManager.Instance.SubValueDiamonds((int)price);

                switch (type)
                {
                    case PerkType.MakeItRain:
                        // Grants a day's worth (86400 seconds) of GetBusinessProfit at once; it
                        // counts toward MaxNetWorth like any other earning.
                        GameManager.Instance.AddValueTotalMoney(GameManager.Instance.GetBusinessProfit(86400));
                        AudioManager.Instance.Play("asghar16");

                        break;
                    case PerkType.ResetSkillCD:
                        // Clears cooldowns only for skills whose execution has finished, then
                        // reprices, so the displayed price reflects what is left.
                        for (int i = 0; i < GameManager.Instance.skills.Count; i++)
                        {
                            if (GameManager.Instance.skills[i].finishedExecution)
                            {
                                GameManager.Instance.skills[i].timer = 0;
                            }
                        }

                        SetPrice();

                        break;
                    case PerkType.DoubleProfit:
                        StartDoubleProfit(doubleProfitTime);

                        break;
                  
                   
                   
                }

                AudioManager.Instance.Play("purchase");
            }
            else
            {
                GameManager.Instance.panelManager.OpenNotEnoughtDimondsPanel((int)price);
            }
        }
        
    }

    /// <summary>
    /// Only for ResetSkillCD: sums (int)timer / coolDown × 10 × level over skills whose execution
    /// has finished, truncating each term to an int. A finished skill whose timer is below one
    /// second adds nothing. Other types keep their price.
    /// </summary>
    public void SetPrice()
    {
        int totalPrice = 0;


        if (type == PerkType.ResetSkillCD)
        {
            for (int i = 0; i < GameManager.Instance.skills.Count; i++)
            {
                if (GameManager.Instance.skills[i].finishedExecution )
                {
                    totalPrice += (int)((int)GameManager.Instance.skills[i].timer / GameManager.Instance.skills[i].coolDown * 10 * GameManager.Instance.skills[i].level);
                }
            }

           

            price = totalPrice;
            


        }
    }

    public void Setup()
    {
        if(type == PerkType.MakeItRain)
        {
            // MakeItRain shows the amount one purchase would pay, formatted by TextNumber, before
            // its description.
            descriptionText.text = "(" + GameManager.Instance.TextNumber(GameManager.Instance.GetBusinessProfit(86400)) + descriptionString;
        }
        
        if (type != PerkType.BuyDiamond && type != PerkType.Cloth)
        {
            priceText.text = price.ToString();
            // This only enables the button when affordable and never disables it, so the cooldown
            // branch below is the only place that turns it off.
            if (price <= GameManager.Instance.diamonds)
            {
                buyButton.interactable = true;
                buyImg.sprite = buyOnImg;
            }
        }

        if(type == PerkType.ResetSkillCD)
        {

            // With nothing left to reset the price is under one diamond, so the button is disabled
            // and a zero price cannot be bought.
            if (price < 1)
            {
                buyButton.interactable = false;
                buyImg.sprite = buyOffImg;
            }
            else
            {
                buyButton.interactable = true;
                buyImg.sprite = buyOnImg;
            }
        }

        if (type == PerkType.DoubleProfit)
        {

            // While the timer runs, the activation display replaces the buy control.
            if (doubleProfitTimer > 0)
            {
                activationObj.SetActive(true);
                buyObj.SetActive(false);
            }
            else
            {
                activationObj.SetActive(false);
                buyObj.SetActive(true);

            }
        }

        if (type == PerkType.Cloth)
        {
            priceText.text = price.ToString();

            // Three states: not owned shows the price and a buy button, owned but not worn offers
            // selection, and worn is shown as selected with the button disabled.
            if (!isPurchased)
            {
                normalText.gameObject.SetActive(true);
                iconObj.SetActive(true);
                buyButton.interactable = true;
                buyImg.sprite = buyOnImg;
                BtText.gameObject.SetActive(false);
            }else if(GameManager.Instance.currentCloth != clothID)
            {
                normalText.gameObject.SetActive(false);
                BtText.gameObject.SetActive(true);
                iconObj.SetActive(false);
                buyButton.interactable = true;
                buyImg.sprite = selectImg;
                BtText.text = "ﺏﺎﺨﺘﻧﺍ";
            }else
            {
                normalText.gameObject.SetActive(false);
                BtText.gameObject.SetActive(true);
                iconObj.SetActive(false);
                buyButton.interactable = false;
                buyImg.sprite = selectImg;
                BtText.text = "ﻩﺪﺷ ﺏﺎﺨﺘﻧﺍ";

            }


           
        }
    }

    /// <summary>
    /// Sets the multiplier to 2 at once and replaces any remaining time with the full duration
    /// rather than adding to it.
    /// </summary>
    public void StartDoubleProfit(double time)
    {
        activationObj.SetActive(true);
        buyObj.SetActive(false);
        GameManager.Instance.doubleProfit = 2;

        doubleProfitTimer = time;
    }

    /// <summary>
    /// Call once per frame. The panel timer is refreshed only while time remains, and the clamp
    /// keeps the value from going below zero. Time spent away is deducted by
    /// GameManager.CalculateTime.
    /// </summary>
    public void DoubleProfitTimer()
    {
        // Shows whole seconds, truncated.
        timerText.text = changeToClockForm((int)doubleProfitTimer);

        if (doubleProfitTimer > 0)
        {
            doubleProfitTimer -= Time.deltaTime;
            GameManager.Instance.panelManager.SetTimerDoubleProfit(doubleProfitTimer);
        }

        if (doubleProfitTimer < 0)
        {
            doubleProfitTimer = 0;
        }

        // While idle this resets doubleProfit to 1 every frame, so the 2 set by StartDoubleProfit
        // lasts only while doubleProfitTimer is above 0.
        if (doubleProfitTimer == 0)
        {
            GameManager.Instance.doubleProfit = 1;
            activationObj.SetActive(false);
            buyObj.SetActive(true);
        }

    }


    /// <summary>
    /// Splits seconds into hours, minutes and seconds and pads each to two digits. Hours do not
    /// wrap at 24: 3725 gives "01 : 02 : 05" and 90000 gives "25 : 00 : 00".
    /// </summary>
    public string changeToClockForm(int time)
    {
        int hour = time / 3600;
        int min = (time % 3600) / 60;
        int sec = (time % 3600) % 60;

        string hString;
        string mString;
        string sString;

        if (hour < 10)
        {
            hString = "0" + hour.ToString();
        }
        else
        {
            hString = hour.ToString();
        }

        if (min < 10)
        {
            mString = "0" + min.ToString();
        }
        else
        {
            mString = min.ToString();
        }

        if (sec < 10)
        {
            sString = "0" + sec.ToString();
        }
        else
        {
            sString = sec.ToString();
        }

        return hString + " : " + mString + " : " + sString;
    }
}
