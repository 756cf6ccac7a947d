/*
 * On enable, stops and clears every particle system on this object and its children, then restarts
 * them all one frame later through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps in systems)
        {
            ps.Stop(true);
            ps.Clear(true);
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame ()
    {
        // Yielding null waits one frame, so the systems start again from an empty, cleared state.
        yield return null;
        foreach(ParticleSystem ps in systems)
        {
            ps.Play(true);
        }
    }
}
