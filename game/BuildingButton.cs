/*
 * Keeps one shop row in step with the building set by Setup. Start wires both buttons and
 * schedules Main, which only calls Setup again with the stored building. Setup must therefore run
 * once with a building before the first Main. Cost and level count come from GameManager's
 * fast-buy data and the building dropdown, and money decides whether buying is allowed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop row for one Building. Like AbilityButton it redraws itself every half second, so the cost
/// follows the buy amount of the building dropdown and the buy state follows the current money.
/// </summary>
public class BuildingButton : MonoBehaviour
{
    public Text myName;
    public Text levelText;
    public Text incomeText;
    public Text costText;
    public Text upgradeLabelText;
    public Image icon;
    public Button upgradeButton;
    public Image upgradeButtonImg;
    public Sprite upgradeOnImg;
    public Sprite upgradeOffImg;
    public Button panelButton;
    public GameObject newStateObj;
    public Text newStatePrizeText;

    /// <summary>
    /// Set only by Setup; each timed redraw and each purchase reuses it.
    /// </summary>
    private Building building;

    void Start()
    {
        upgradeButton.onClick.AddListener(UpgradeBuilding);
        panelButton.onClick.AddListener(OpenBusinessPanel);
        // Main is found by its name, so renaming Main stops the redraws without any compile error.
        InvokeRepeating("Main", 0, 0.5f);
    }

    void Main()
    {
        Setup(building);
    }

    public void Setup(Building currentBuilding)
    {
        building = currentBuilding;
        myName.text = building.name;
        icon.sprite = building.icon;
        levelText.text = building.level + " : ﺢﻄﺳ";
        incomeText.text = "ﻥﺎﻣﻮﺗ " + GameManager.Instance.TextNumber(building.getIncome());

        // A building at level 0 is bought one level at a time, as UpgradeButtonPressed does.
        int levels = 1;
        double cost = building.getUpgradeCost();
        if (building.level > 0)
        {
            // Element 0 is the number of levels to buy and element 1 a cost.
            double[] fastBuyValue = GameManager.Instance.FastBuyValue(building);
            levels = (int)fastBuyValue[0];
            // Dropdown option 3 takes the cost straight from FastBuyValue; any other option prices
            // the level count with GetUpgradeCost(levels).
            if (GameManager.Instance.buildingDropdown.value == 3)
            {
                cost = fastBuyValue[1];
            }
            else
            {
                cost = building.GetUpgradeCost(levels);
            }
        }

        if (levels == 1)
        {
            upgradeLabelText.text = "ﺎﻘﺗﺭﺍ";
        }
        else
        {
            upgradeLabelText.text = levels + " x ﺎﻘﺗﺭﺍ";
        }
        costText.text = GameManager.Instance.TextNumber(cost);

        // If FastBuyValue gives 0 levels, the button stays off even when the cost fits the money.
        if (levels > 0 && cost <= GameManager.Instance.totalMoney)
        {
            upgradeButton.interactable = true;
            upgradeButtonImg.sprite = upgradeOnImg;
        }
        else
        {
            upgradeButton.interactable = false;
            upgradeButtonImg.sprite = upgradeOffImg;
        }

        newStateObj.SetActive(building.reachedNewState);
        newStatePrizeText.text = building.newStatePrize;
    }

    void UpgradeBuilding()
    {
        GameManager.Instance.UpgradeButtonPressed(building.id);
        AudioManager.Instance.Play("purchase");
        // Redraws at once so the new level and cost show without waiting for the next timed Main.
        Setup(building);
    }

    void OpenBusinessPanel()
    {
        GameManager.Instance.PanelButtonPressed(building);
    }
}
