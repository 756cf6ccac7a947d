/*
 * Destroys its GameObject on the first frame it has no child transforms, including when it starts
 * out with none.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	void Update ()
	{
		if(transform.childCount == 0)
		{
			Object.Destroy(gameObject);
		}
	}
}
