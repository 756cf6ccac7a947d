using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One message in the notification list; it removes itself after showTime seconds.
/// </summary>
public class Notification : MonoBehaviour
{
    public Text messageText;
    public float showTime = 3f;

    public void Setup(string message)
    {
        messageText.text = message;
        Destroy(gameObject, showTime);
    }
}
