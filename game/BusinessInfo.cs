using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The info panel of one building: name, level, income per period, period and the next level's
/// cost.
/// </summary>
public class BusinessInfo : MonoBehaviour
{
    public Text myName;
    public Text levelText;
    public Text incomeText;
    public Text periodText;
    public Text costText;
    public Image icon;

    public void Setup(Building building)
    {
        myName.text = building.name;
        levelText.text = building.level + " : ﺢﻄﺳ";
        incomeText.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(building.getIncome());
        periodText.text = "ﻪﯿﻧﺎﺛ " + building.period.ToString("0.##");
        costText.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(building.getUpgradeCost());
        icon.sprite = building.icon;
    }
}
