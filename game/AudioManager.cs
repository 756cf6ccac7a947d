/*
 * Central sound player reached through the static Instance. Awake gives every entry of sounds its
 * own AudioSource, and Play, Stop and ChangeVolume look entries up by name. Entries flagged as
 * dialog must pass three gates: no other dialog running, not the same entry as the last dialog,
 * and the speaker's cooldown flag clear. A dialog that plays starts two coroutines: one holds
 * dialogIsPlaying for the clip length, the other holds the speaker's flag for that speaker's gap.
 * Start begins the music and blocks all dialog for 30 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Audio;
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    private static AudioManager _instance;

    /// <summary>
    /// Lookups take the first entry whose name matches.
    /// </summary>
    public Sound[] sounds;

    /// <summary>
    /// Divisors used by ChangeVolume: effect sounds get volume / soundDivider and the entry named
    /// music gets volume / musicDivider; volume 0.8 with divider 2 gives 0.4.
    /// </summary>
    [HideInInspector]
    public float soundDivider;
    [HideInInspector]
    public float musicDivider;
    /// <summary>
    /// True while a dialog clip plays, which blocks every other dialog.
    /// </summary>
    bool dialogIsPlaying;
    /// <summary>
    /// Per-speaker cooldown flags, set by Wait for that speaker's gap and by StartWait for the
    /// first 30 seconds.
    /// </summary>
    bool asgharSpoke;
    bool houshangSpoke;
    bool heydarSpoke;
    bool pooldarSpoke;
    public float asgharGap;
    public float houshangGap;
    public float heydarGap;
    public float pooldarGap;

    public List<Sound> dialogList;
    /// <summary>
    /// The same dialog entry cannot play twice in a row, however long ago it last ran.
    /// </summary>
    Sound latestPlayedDialog;

    public static AudioManager Instance
    {
        get
        {
            // Falls back to a scene search while the field is still null, for example when
            // Instance is read before this Awake runs.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AudioManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;



        // Each Sound gets its own AudioSource so effects can overlap. A random pitch is set on the
        // source at each play.
        foreach (Sound s in sounds)
        {
            s.audioSource = gameObject.AddComponent<AudioSource>();
            s.audioSource.clip = s.clip;
            s.audioSource.volume = s.volume;
            s.audioSource.loop = s.loop;
            s.audioSource.pitch = s.pitch;
        }
    }

    void Start()
    {

        // Music starts right away, while StartWait keeps dialogs blocked.
        Play("music");
        StartCoroutine(StartWait());

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs a warning and does nothing when no entry matches the name. Non-dialog entries always
    /// play, restarting their own source. Dialog entries play only when every gate passes;
    /// otherwise the call is silently dropped.
    /// </summary>
    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound" + name + "not found!");
        }
        else
        {
            if (s.isDialog)
            {
                if (!dialogIsPlaying & latestPlayedDialog != s)
                {
                    // A dialogType outside the four cases leaves toPlay false, so such an entry
                    // never plays.
                    bool toPlay = false;
                    switch (s.dialogType)
                    {
                        case DialogType.Asghar:
                            if (!asgharSpoke)
                            {
                                toPlay = true;
                            }
                            break;

                        case DialogType.Houshang:
                            if (!houshangSpoke)
                            {
                                toPlay = true;
                            }
                            break;

                        case DialogType.Heydar:
                            if (!heydarSpoke)
                            {
                                toPlay = true;
                            }
                            break;

                        case DialogType.Pooldar:
                            if (!pooldarSpoke)
                            {
                                toPlay = true;
                            }
                            break;
                    }

                    if (toPlay)
                    {
                        if (s.randomPitch)
                        {
                            // The pitch is drawn between 0.8 and 1.2 and stays on the source until
                            // the next draw.
                            s.audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                        }
                        s.audioSource.Play();

                        // StartCoroutine runs WaitForNext up to its first yield immediately, so
                        // dialogIsPlaying is already true when Play returns and a second call in
                        // the same frame is blocked.
                        StartCoroutine(WaitForNext(s));
                        UpdateLast(s);
                        StartCoroutine(Wait(s));
                    }


                }

            }
            else
            {
                if (s.randomPitch)
                {
                    s.audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                }
                s.audioSource.Play();
            }

        }
    }

    public void Play(string name, int chance)
    {
        // Random.Range(1, 101) yields 1 to 100, so chance 5 passes on 5 of 100 values. A chance of
        // 0 never plays, and 100 or more always passes this roll. After the roll, the logic
        // matches Play(name).
        if (UnityEngine.Random.Range(1, 101) <= chance)
        {
            Sound s = Array.Find(sounds, sound => sound.name == name);
            if (s == null)
            {
                Debug.LogWarning("Sound" + name + "not found!");
            }
            else
            {
                if (s.isDialog)
                {
                    if (!dialogIsPlaying & latestPlayedDialog != s)
                    {
                        bool toPlay = false;
                        switch (s.dialogType)
                        {
                            case DialogType.Asghar:
                                if (!asgharSpoke)
                                {
                                    toPlay = true;
                                }
                                break;

                            case DialogType.Houshang:
                                if (!houshangSpoke)
                                {
                                    toPlay = true;
                                }
                                break;

                            case DialogType.Heydar:
                                if (!heydarSpoke)
                                {
                                    toPlay = true;
                                }
                                break;

                            case DialogType.Pooldar:
                                if (!pooldarSpoke)
                                {
                                    toPlay = true;
                                }
                                break;
                        }

                        if (toPlay)
                        {
                            if (s.randomPitch)
                            {
                                s.audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                            }
                            s.audioSource.Play();


                            StartCoroutine(WaitForNext(s));
                            UpdateLast(s);
                            StartCoroutine(Wait(s));

                        }


                    }

                }
                else
                {
                    if (s.randomPitch)
                    {
                        s.audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                    }
                    s.audioSource.Play();
                }

            }
        }
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound" + name + "not found!");
        }
        else
        {
            s.audioSource.Stop();
        }
    }


    /// <summary>
    /// The name AllSounds updates every entry except music, using soundDivider. Any other name
    /// updates that one entry, with musicDivider only for music. Each volume is derived from the
    /// configured base volume, so repeated calls do not compound.
    /// </summary>
    public void ChangeVolume(string name)
    {
        if (name == "AllSounds")
        {
            foreach (Sound s in sounds)
            {
                if (s.name != "music")
                {
                    s.audioSource.volume = s.volume / soundDivider;
                }
            }
        }
        else
        {
            Sound s = Array.Find(sounds, sound => sound.name == name);
            if (s == null)
            {
                Debug.LogWarning("Sound" + name + "not found!");
            }
            else
            {
                if (s.name == "music")
                {
                    s.audioSource.volume = s.volume / musicDivider;
                }
                else
                {
                    s.audioSource.volume = s.volume / soundDivider;
                }
            }
        }
    }

    IEnumerator WaitForNext(Sound s)
    {
        dialogIsPlaying = true;
        // AudioClip.length is at normal pitch, so the block lasts the clip's nominal length
        // whatever pitch was drawn.
        yield return new WaitForSeconds(s.clip.length);
        dialogIsPlaying = false;
    }

    /// <summary>
    /// Holds the speaker's flag for that speaker's gap, counted from when the clip starts; with
    /// asgharGap 10, no Asghar dialog can start for 10 seconds after one begins.
    /// </summary>
    IEnumerator Wait(Sound s)
    {
        switch (s.dialogType)
        {
            case DialogType.Asghar:
                asgharSpoke = true;
                yield return new WaitForSeconds(asgharGap);
                asgharSpoke = false;
                break;

            case DialogType.Houshang:
                houshangSpoke = true;
                yield return new WaitForSeconds(houshangGap);
                houshangSpoke = false;
                break;

            case DialogType.Heydar:
                heydarSpoke = true;
                yield return new WaitForSeconds(heydarGap);
                heydarSpoke = false;
                break;

            case DialogType.Pooldar:
                pooldarSpoke = true;
                yield return new WaitForSeconds(pooldarGap);
                pooldarSpoke = false;
                break;
        }

    }

    IEnumerator StartWait()
    {
        // Every speaker starts blocked, so no dialog plays during the first 30 seconds after
        // Start.
        pooldarSpoke = true;
        heydarSpoke = true;
        houshangSpoke = true;
        asgharSpoke = true;
        yield return new WaitForSeconds(30);
        pooldarSpoke = false;
        heydarSpoke = false;
        houshangSpoke = false;
        asgharSpoke = false;
    }

    void UpdateLast(Sound s)
    {
        latestPlayedDialog = s;
    }
}
