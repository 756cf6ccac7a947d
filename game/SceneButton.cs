/*
 * Handles a pointer release over a building's scene area. Each building whose id matches is
 * handled: one that is ready, not on autocollect and above level 0 pays out its income, restarts
 * its timer and shows a floating amount at the press point. Otherwise the release counts as a
 * screen tap through Player.TapScreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : MonoBehaviour
{

    public int id;

    public void OnPointerUp(UnityEngine.EventSystems.BaseEventData eData)
    {
        UnityEngine.EventSystems.PointerEventData pData = eData as UnityEngine.EventSystems.PointerEventData;
        
        // Uses where the press began, not where it was released, for the money text and the tap
        // effects.
        Vector3 position = Camera.main.ScreenToWorldPoint(pData.pressPosition);
        for (int i = 0; i < GameManager.Instance.buildings.Count; i++)
        {
            if (GameManager.Instance.buildings[i].id == id)
            {
                if (GameManager.Instance.buildings[i].isReadyToCollect && !GameManager.Instance.buildings[i].autocollect && GameManager.Instance.buildings[i].level != 0)
                {
                    double moneyFromBuilding = GameManager.Instance.buildings[i].getIncome();
                    GameManager.Instance.AddValueTotalMoney(moneyFromBuilding);
                    // Setting timer back to period starts the next collection cycle.
                    GameManager.Instance.buildings[i].timer = GameManager.Instance.buildings[i].period;
                    GameObject moneyText = Instantiate(GameManager.Instance.backGround.GetComponent<BackGround>().moneyTextPrefab);
                    moneyText.transform.localScale *= 1.5f;
                    // SetParent with false keeps the prefab's local values, including the 1.5
                    // scale set above; position is then set in world space.
                    moneyText.transform.SetParent(GameManager.Instance.backGround.GetComponent<BackGround>().moneyTexts.transform, false);
                    moneyText.transform.position = position;
                    moneyText.name = "buildingMoneyText";
                    moneyText.GetComponentInChildren<Text>().text = GameManager.Instance.TextNumber(moneyFromBuilding);
                    moneyText.GetComponent<MoneyText>().player = GameManager.Instance.backGround.GetComponent<BackGround>().player;
                    moneyText.GetComponent<MoneyText>().speed = 1;
                }
                else
                {
                    GameManager.Instance.backGround.GetComponent<BackGround>().CheckConcurrentTouch();
                    bool result=GameManager.Instance.player.GetComponent<Player>().TapScreen();
                    GameManager.Instance.backGround.GetComponent<BackGround>().recentTaps.Add(System.DateTime.Now);
                    // TapScreen returns true only when it paid the normal per-tap income; when
                    // GiveStack gave a cash stack it returns false and GiveStack has already made
                    // the cash stack visual, so no coin or particle is spawned here.
                    if (result) {
                        GameManager.Instance.backGround.GetComponent<BackGround>().GenerateMoney(position,false);
                        GameManager.Instance.backGround.GetComponent<BackGround>().GenerateTapParticle(position);
                    }

                }
            }
        }




    }
}
