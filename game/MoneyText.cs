using UnityEngine;

/// <summary>
/// The floating amount of a tap or a collect: it rises at speed and removes itself.
/// </summary>
public class MoneyText : MonoBehaviour
{
    public bool isForAutoTap;
    public float speed;
    public GameObject player;
    public float lifeTime = 1f;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void Update()
    {
        transform.position += new Vector3(0, speed * Time.deltaTime, 0);
    }
}
