using UnityEngine;

/// <summary>
/// A passing car: it drives along x to target.x, which BackGround sets to the other side.
/// </summary>
public class Car : MonoBehaviour
{
    public Vector3 target;
    public float speed;

    void Start()
    {
        target = transform.position;
    }

    void Update()
    {
        Vector3 goal = transform.position;
        goal.x = target.x;
        transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
    }
}
