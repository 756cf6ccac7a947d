using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes the listed objects around their start positions, one shared random offset per tick.
/// </summary>
public class Shake : MonoBehaviour
{
    public List<GameObject> shakeObj; //array of what to shake

    float shakeAmount = 0;
    float reduceRatio;
    List<Vector3> finalPos = new List<Vector3>();
    List<Vector3> initPos = new List<Vector3>();
    float coef=1;

    void Start ()
    {
        for (int i = 0; i < shakeObj.Count; i++)
        {
            // Each object's rest position, where StopShake puts it back.
            finalPos.Add(shakeObj[i].transform.position);
        }
    }
		    
	public void ShakeScreen(float amount, float length)
    {
        // Positions are captured at each call; shaking again during a shake takes the
        // already-offset positions as the centre.
        initPos = new List<Vector3>();
        shakeAmount = amount;
        for (int i = 0; i < shakeObj.Count; i++)
        {
            initPos.Add(shakeObj[i].transform.position);
        }
        // Amount spent per 0.05-second tick: amount 1 over 0.5 seconds gives 0.1 per tick. DoShake
        // subtracts half of that, so the shake fades only halfway before StopShake.
        reduceRatio = amount / (length / 0.05f);
        InvokeRepeating("DoShake", 0, 0.05f); //call DoShake function every 0.05f
        Invoke("StopShake", length);//call StopShake function after `length` time
    }

    private void DoShake()
    {
        
        shakeAmount -= reduceRatio / 2;
        if (shakeAmount > 0) //if shake amount exists
        {
            float y = (Random.value * shakeAmount * 2) - shakeAmount;//calculate y pos
            float x = (Random.value * shakeAmount * 2) - shakeAmount;//calculate x pos
            for (int i = 0; i < initPos.Count; i++)
            {
                Vector3 pos = initPos[i];
                pos.x += x * coef;
                pos.y += y * coef;
                shakeObj[i].transform.position = pos; //new position of the holder
            }
        }
    }

    void StopShake()
    {
        CancelInvoke("DoShake"); //stop doing shakes
        for (int i = 0; i < shakeObj.Count; i++)
        {
            shakeObj[i].transform.position = finalPos[i];
        }
    }
}
