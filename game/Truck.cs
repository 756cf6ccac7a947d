using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives along x to its target. At the out point that BackGround.InitTruck set, it takes the money
/// lying on the ground and lets Asghar back in.
/// </summary>
public class Truck : MonoBehaviour
{
    public GameObject player;
    public Vector3 target;
    public float speed;

    void Update()
    {
        BackGround backGround = GameManager.Instance.backGround.GetComponent<BackGround>();
        Vector3 goal = transform.position;
        goal.x = target.x;
        transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        if (transform.position.x == backGround.truckOutPos.transform.position.x)
        {
            TakeMoney(backGround);
        }
    }

    void TakeMoney(BackGround backGround)
    {
        List<GameObject> allMoney = backGround.character.GetComponent<Asghar>().allMoney;
        for (int i = allMoney.Count - 1; i >= 0; i--)
        {
            Money money = allMoney[i].GetComponent<Money>();
            if (money.isGrounded)
            {
                money.takenByTruck = true;
                Destroy(allMoney[i]);
                allMoney.RemoveAt(i);
            }
        }
        backGround.groundedObjs = 0;
        backGround.PlayerIn();
    }
}
