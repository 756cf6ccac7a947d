using UnityEngine;

/// <summary>
/// A note, a cash stack or the rocket boy's box, falling at speed to its ground. Grounded money
/// waits for Asghar or the truck; a box gives its reward when it lands.
/// </summary>
public class Money : MonoBehaviour
{
    public float speed;
    public GameObject ground;
    public GameObject player;
    public bool isCashStack;
    public bool isBox;
    [HideInInspector]
    public bool isGrounded;
    [HideInInspector]
    public bool takenByTruck;

    void Start()
    {
        // The rocket boy drops its box without a ground; boxes land on the background's.
        if (isBox)
        {
            ground = GameManager.Instance.backGround.GetComponent<BackGround>().boxGround;
        }
    }

    void Update()
    {
        if (isGrounded)
        {
            return;
        }
        Vector3 target = transform.position;
        target.y = ground.transform.position.y;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            Land();
        }
    }

    void Land()
    {
        if (isBox)
        {
            GameManager.Instance.RocketBoyClicked();
            Destroy(gameObject);
            return;
        }
        isGrounded = true;
        BackGround backGround = GameManager.Instance.backGround.GetComponent<BackGround>();
        backGround.groundedObjs++;
        backGround.GenerateCollisionParticle(transform.position);
    }

    void OnDestroy()
    {
        if (isBox || takenByTruck)
        {
            return;
        }
        BackGround backGround = GameManager.Instance.backGround.GetComponent<BackGround>();
        if (isGrounded)
        {
            backGround.groundedObjs--;
        }
        backGround.GenerateIncomeParticle(transform.position, 3);
    }
}
