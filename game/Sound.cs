using UnityEngine;

/// <summary>
/// One named clip for AudioManager. Dialog lines carry their speaker, whose turns AudioManager
/// spaces out.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume;
    public float pitch;
    public bool loop;
    public bool randomPitch;
    public bool isDialog;
    public DialogType dialogType;
    [HideInInspector]
    public AudioSource audioSource;
}
