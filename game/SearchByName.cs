using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class SearchByName : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
