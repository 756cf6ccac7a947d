using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out list rows: a returned one if it has any, else a new clone of the prefab at the asked
/// index. A returned row may be of another kind; ShopScrollList checks the name.
/// </summary>
public class SimpleObjectPool : MonoBehaviour
{
    public GameObject[] prefabs;

    private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

    public GameObject GetObject(int index)
    {
        GameObject spawnedGameObject;
        if (inactiveInstances.Count > 0)
        {
            spawnedGameObject = inactiveInstances.Pop();
        }
        else
        {
            spawnedGameObject = Instantiate(prefabs[index]);
        }
        spawnedGameObject.SetActive(true);
        return spawnedGameObject;
    }

    /// <summary>
    /// Takes the row out of its parent, so a loop that empties a content panel ends.
    /// </summary>
    public void ReturnObject(GameObject toReturn)
    {
        toReturn.transform.SetParent(null);
        toReturn.SetActive(false);
        inactiveInstances.Push(toReturn);
    }
}
