using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tech card. Its talents are abilities that act, while the card is held (level above 0),
/// through the card fields Building.profitMultCard, Building.reduceCostCard and
/// Player.profitMultCard: x * bonus for profit and x / bonus for cost, as CardInfo shows them.
/// </summary>
[System.Serializable]
public class Card
{
    public int id;
    public string name;
    public int level;
    public int cost;
    public Sprite icon;
    [Multiline]
    public string boldDiscussion;
    [Multiline]
    public string discussion;
    [HideInInspector]
    public string typeName;
    public CardType cardType;
    public List<Ability> TalentTypeList = new List<Ability>();

    public string getLevel()
    {
        return "cardLevel" + id;
    }

    /// <summary>
    /// The card's strength: 0 at level 0, 1 at level 1, then half a point more for each level.
    /// </summary>
    public float GetCardBonus(int level)
    {
        if (level <= 0)
        {
            return 0;
        }
        return 1 + (level - 1) * 0.5f;
    }

    /// <summary>
    /// isRestart true (UseCards at start, with the card fields at their defaults) applies the
    /// factors of the current level. false follows a gain of one level and swaps the factors of the
    /// previous level for those of the new one, so each field stays the product over the cards
    /// held.
    /// </summary>
    public void Use(bool isRestart)
    {
        if (level > 0)
        {
            for (int i = 0; i < TalentTypeList.Count; i++)
            {
                float factor = GetTalentFactor(TalentTypeList[i], level);
                if (!isRestart && level > 1)
                {
                    factor /= GetTalentFactor(TalentTypeList[i], level - 1);
                }
                ApplyTalent(TalentTypeList[i], factor);
            }
        }

        if (!isRestart)
        {
            GameManager.Instance.achievments[(int)AchievmentType.TechCard].Refresh();
        }
    }

    float GetTalentFactor(Ability talent, int level)
    {
        if (talent.abilityType == AbilityType.ReduceCost || talent.abilityType == AbilityType.ReduceAllCost)
        {
            return talent.x / GetCardBonus(level);
        }
        return talent.x * GetCardBonus(level);
    }

    void ApplyTalent(Ability talent, float factor)
    {
        talent.setFlags();
        List<Building> buildings = GameManager.Instance.buildings;
        switch (talent.abilityType)
        {
            case AbilityType.UpgradeProfit:
                buildings[talent.buildingFlag].profitMultCard *= factor;
                break;
            case AbilityType.UpgradeAllProfit:
                for (int i = 0; i < buildings.Count; i++)
                {
                    buildings[i].profitMultCard *= factor;
                }
                break;
            case AbilityType.UpgradeTapProfit:
                GameManager.Instance.player.profitMultCard *= factor;
                break;
            case AbilityType.ReduceCost:
                buildings[talent.buildingFlag].reduceCostCard *= factor;
                break;
            case AbilityType.ReduceAllCost:
                for (int i = 0; i < buildings.Count; i++)
                {
                    buildings[i].reduceCostCard *= factor;
                }
                break;
        }
    }
}
