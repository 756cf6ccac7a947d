using UnityEngine;

/// <summary>
/// A new floor that BackGround.AddBuilding lifted: it drops back to target.y and shakes the screen
/// when it lands.
/// </summary>
public class BuildingObj : MonoBehaviour
{
    public GameObject player;
    public float speed;
    public Vector3 target;
    bool landed;

    void Update()
    {
        if (landed)
        {
            return;
        }
        Vector3 goal = transform.position;
        goal.y = target.y;
        transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        if (transform.position.y == target.y)
        {
            landed = true;
            GameManager.Instance.Shake();
        }
    }
}
