using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down the double-profit boost each frame while the game is open; time spent away is
/// deducted by GameManager.CalculateTime.
/// </summary>
public class Perk : MonoBehaviour
{

    public double doubleProfitTimer = 0;

    /// <summary>
    /// Call once per frame. The panel timer is refreshed only while time remains, and the clamp
    /// keeps the value from going below zero.
    /// </summary>
    public void DoubleProfitTimer()
    {
        if (doubleProfitTimer > 0)
        {
            doubleProfitTimer -= Time.deltaTime;
            GameManager.Instance.panelManager.SetTimerDoubleProfit(doubleProfitTimer);
        }

        if (doubleProfitTimer < 0)
            doubleProfitTimer = 0;

    }
    /// <summary>
    /// This key is used to save and load doubleProfitTimer, so changing it drops any boost time
    /// already saved.
    /// </summary>
    public string getDoubleProfitTimer()
    {
        return "doubleProfitTimer";
    }
}
