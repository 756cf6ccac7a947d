/*
 * Runs a step-by-step tutorial every frame. It places pointing-finger prefabs on UI buttons once
 * money or net-worth thresholds are reached, and removes them when the player opens the panel they
 * point to. Each Update calls setTutorials, which reads GameManager.Instance's money, net worth,
 * panel states and buildings. The spawned fingers are stored in GameManager fields, and their null
 * checks keep each finger from being spawned twice. The bool fields mark finished steps and stop
 * new fingers for those steps. SetTutorialPanel separately fills and shows a header-and-text
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public GameObject whiteFingerPrefab;
    public GameObject tutorialPanel;
    public Text headerText;
    public Text disscussionText;
    [Multiline]
    public string welcomeHeaderString;
    [Multiline]
    public string welcomeDisscusionString;
    [Multiline]
    public string autoCollectHelpHeaderString;
    [Multiline]
    public string autoCollectHelpDisscusionString;

    public GameObject playerPanelButton;
    public GameObject businessPanelButton;
    public GameObject playerUpgradeButton;
    public GameObject busniessUpgradeButton;
    public GameObject prestigeButton;
    public bool playerUpgradeBool;
    public bool businessUpgradeBool;
    public bool prestigeTutorialBool;
    public bool autoCollectTutorialBool;


    /// <summary>
    /// Each returns a constant key string named after a tutorial flag; none of them reads or writes
    /// the flags.
    /// </summary>
    public string getPlayerUpgradeBool() { return "playerUpgradeTutorialBool"; }
    public string getBusinessUpgradeBool() { return "businessUpgradeTutorialBool"; }
    public string getPrestigeTutorialBool() { return "prestigeTutorialBool"; }
    public string getAutoCollectTutorialBool() { return "autoCollectTutorialBool"; }



    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The check runs again every frame, so fingers appear or disappear within a frame of a
        // money or panel change.
        setTutorials();
    }

    /// <summary>
    /// Spawns the finger as a child of the target with worldPositionStays false, then sets its
    /// world position to the target's plus fixPosition. For example, (0.5, 0.1, 0) puts it half a
    /// unit right of the target and a tenth of a unit up.
    /// </summary>
    public GameObject SetFinger(Transform transform, Vector3 fixPosition) {
        GameObject finger;
        finger = Instantiate(whiteFingerPrefab, transform, false);
        finger.transform.position = transform.position;
        finger.transform.position += fixPosition;
        return finger;
    }

    /// <summary>
    /// Shows the tutorial panel and overwrites its header and body text; this method never hides
    /// the panel.
    /// </summary>
    public void SetTutorialPanel(string header, string disscusion) {
        tutorialPanel.SetActive(true);
        headerText.text = header;
        disscussionText.text = disscusion;
    }

    public void setTutorials() {

        // Player step: at 20 or more total money, point at the player panel button while panels[0]
        // is closed, or at the upgrade button inside it once it is open.
        if (!playerUpgradeBool
            && GameManager.Instance.totalMoney >= 20) {

            if (!GameManager.Instance.panelManager.panels[0].activeSelf) {
                if (GameManager.Instance.WFPlayerPanelButton == null) {
                    GameManager.Instance.WFPlayerPanelButton = SetFinger(playerPanelButton.transform, new Vector3(0.5f,0.1f,0));
                }
            } else if (GameManager.Instance.WFPlayerUpgradeButton == null) {
                GameManager.Instance.WFPlayerUpgradeButton = SetFinger(playerUpgradeButton.transform, new Vector3(0.5f, 0, 0));
            } 
        }

        // Once panels[0] is open, the panel-button finger is no longer needed. The prestige step
        // below reuses the same field.
        if (GameManager.Instance.panelManager.panels[0].activeSelf &&
            GameManager.Instance.WFPlayerPanelButton != null)
            Destroy(GameManager.Instance.WFPlayerPanelButton);
        


        // The business step mirrors the player step at 50 money using panels[1], but its upgrade
        // finger gets the larger offset (-1.75, 1, 0).
        if (!businessUpgradeBool &&
                    GameManager.Instance.totalMoney >= 50) {

            if (!GameManager.Instance.panelManager.panels[1].activeSelf) {
                if (GameManager.Instance.WFBusinessPanelButton == null) {
                    GameManager.Instance.WFBusinessPanelButton = SetFinger(businessPanelButton.transform, new Vector3(0.5f,0.1f,0));
                }
            } else if (GameManager.Instance.WFBusinessUpgradeButton == null) {
                GameManager.Instance.WFBusinessUpgradeButton = SetFinger(busniessUpgradeButton.transform, new Vector3(-1.75f, 1, 0));
            }
        }

        if (GameManager.Instance.panelManager.panels[1].activeSelf &&
            GameManager.Instance.WFBusinessPanelButton != null)
            Destroy(GameManager.Instance.WFBusinessPanelButton);

        // The business step ends only when the first building has a level above zero and its
        // upgrade finger exists; setting the flag then stops new business fingers.
        if (GameManager.Instance.buildings[0].level > 0 &&
            GameManager.Instance.WFBusinessUpgradeButton != null) {

            businessUpgradeBool = true;
            Destroy(GameManager.Instance.WFBusinessUpgradeButton);
        }





        // The prestige step starts once MaxNetWorth reaches 20 trillion, and it reuses the player
        // panel finger field while panels[0] is closed.
        if (!prestigeTutorialBool &&
            GameManager.Instance.MaxNetWorth >= 20000000000000) {
            if (!GameManager.Instance.panelManager.panels[0].activeSelf) {
                if(GameManager.Instance.WFPlayerPanelButton == null) {
                    GameManager.Instance.WFPlayerPanelButton = SetFinger(playerPanelButton.transform, new Vector3(0.5f, 0.1f, 0));
                }
            } else if (GameManager.Instance.WFPrestigeButton == null) {
                GameManager.Instance.WFPrestigeButton = SetFinger(prestigeButton.transform, new Vector3(0.5f, 0.15f, 0));
            }

        }

        // Opening the prestige panel while its finger exists ends the step; if the panel is opened
        // before that finger spawns, the flag stays false.
        if (GameManager.Instance.WFPrestigeButton != null && GameManager.Instance.panelManager.prestigePanel.activeSelf) {
            Destroy(GameManager.Instance.WFPrestigeButton);
            prestigeTutorialBool = true;
        }
            

    }
}
