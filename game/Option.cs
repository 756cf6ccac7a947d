using UnityEngine;

/// <summary>
/// Sound and music options, on PanelManager's GameObject. soundState runs from 0 (off) to 3
/// (loudest) and musicState is 0 (off) or 1 (on); GameManager saves and loads both, and the loaded
/// states are applied at start.
/// </summary>
public class Option : MonoBehaviour
{
    public int soundState;
    public int musicState;

    public string getSoundState()
    {
        return "soundState";
    }

    public string getMusicState()
    {
        return "musicState";
    }

    void Start()
    {
        SetSound();
        SetMusic();
    }

    /// <summary>
    /// Each press turns the sound one step down, and from off back to the loudest.
    /// </summary>
    public void SoundButtonPressed()
    {
        if (soundState == 0)
        {
            soundState = 3;
        }
        else
        {
            soundState--;
        }
        SetSound();
        AudioManager.Instance.Play("openMenu");
    }

    public void MusicButtonPressed()
    {
        if (musicState == 0)
        {
            musicState = 1;
        }
        else
        {
            musicState = 0;
        }
        SetMusic();
        AudioManager.Instance.Play("openMenu");
    }

    // AudioManager divides each volume by the divider: 1 at the loudest, infinite when off.
    void SetSound()
    {
        if (soundState == 0)
        {
            AudioManager.Instance.soundDivider = float.PositiveInfinity;
        }
        else
        {
            AudioManager.Instance.soundDivider = 4 - soundState;
        }
        AudioManager.Instance.ChangeVolume("AllSounds");
    }

    void SetMusic()
    {
        if (musicState == 0)
        {
            AudioManager.Instance.musicDivider = float.PositiveInfinity;
        }
        else
        {
            AudioManager.Instance.musicDivider = 1;
        }
        AudioManager.Instance.ChangeVolume("music");
    }
}
