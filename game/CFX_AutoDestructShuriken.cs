/*
 * Once enabled, polls the attached particle system every half second. When the system and all its
 * children have finished, it either deactivates or destroys its GameObject, depending on
 * OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Started on each enable, so an object that is deactivated and later reused gets checked
        // again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem> ();

        while(ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if(!ps.IsAlive(true))
            {
                if (OnlyDeactivate) {
                    this.gameObject.SetActive (false);
                } else {
                    GameObject.Destroy (gameObject);
                }
                break;
            }
        } 
    }
}
