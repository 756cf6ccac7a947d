/*
 * Shows the prestige bonus from the last prestige, the bonus a prestige now would give (each a
 * worth raised to 0.33 and divided by 126.325), and their difference. Update recomputes all of
 * them every frame, so Start only gives a first fill. checkCanPrestige writes the warning text
 * itself when prestige is blocked; Update only clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class PrestigePanel : MonoBehaviour {

    public Text bonusCardText;
    public Text bonusCardText2;
    public Text bonusPrestigeNow;
    public Text bonusPrestigeAfter;
    public Text bonusPrestigeAfter2;
    public Text warningText;


    private double nowPrestigeBonus;
    private double afterPrestigeBonus;


	// Use this for initialization
	void Start () {
        nowPrestigeBonus = Math.Pow(GameManager.Instance.lastPrestigeWorth, 0.33) / 126.325;
        afterPrestigeBonus = Math.Pow(GameManager.Instance.MaxNetWorth, 0.33) / 126.325;
    }
	
	// Update is called once per frame
	void Update () {
        nowPrestigeBonus = Math.Pow(GameManager.Instance.lastPrestigeWorth, 0.33) / 126.325;
        afterPrestigeBonus = Math.Pow(GameManager.Instance.MaxNetWorth, 0.33) / 126.325;
        bonusPrestigeNow.text = "+ " + GameManager.Instance.TextNumber(nowPrestigeBonus) + " %";
        bonusPrestigeAfter.text =  "+ " + GameManager.Instance.TextNumber(afterPrestigeBonus) + " %";
        bonusPrestigeAfter2.text =  "+ " + GameManager.Instance.TextNumber(afterPrestigeBonus - nowPrestigeBonus) + " %";

        if (checkCanPrestige())
        {
            warningText.text = string.Empty;
        }
    }



    private bool checkCanPrestige()
    {
        bool result = false;
        if (GameManager.Instance.prestigeCount == 0)
        {
            // The first prestige needs a peak net worth of at least 20 trillion (2e13); at exactly
            // that value the after bonus comes to roughly 194.
            if (GameManager.Instance.MaxNetWorth >= 20000000000000)
            {
                result = true;
            }
            else
            {
                warningText.text = ".ﺪﯿﻧﺰﺑ ﺍﺭ ﺭﺎﺒﺘﻋﺍ ﺎﺗ ﺪﯾﺭﺍﺩ ﺯﺎﯿﻧ ﻥﺎﻣﻮﺗ 20  T ﻪﺑ ﻞﻗﺍﺪﺣ ﺎﻤﺷ";
            }
        }
        else
        {
            // Later prestiges need a peak strictly above the worth recorded at the last prestige;
            // an equal peak still shows the warning.
            if (GameManager.Instance.MaxNetWorth > GameManager.Instance.lastPrestigeWorth)
            {
                result = true;
            }
            else
            {
                warningText.text = ".ﺪﯿﻧﺰﺑ ﺍﺭ ﺭﺎﺒﺘﻋﺍ ﺎﺗ ﺪﯾﺭﺍﺩ ﺯﺎﯿﻧ ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(GameManager.Instance.lastPrestigeWorth) + " ﻪﺑ ﻞﻗﺍﺪﺣ ﺎﻤﺷ";
            }
        }

        return result;
    }
}
