/*
 * A persistent audio singleton. The first instance survives scene loads, starts the music and
 * applies the music and sound volumes saved in PlayerPrefs, using 0.9 when none is saved. Effects
 * are played by index through one shared AudioSource, so a new effect replaces the one currently
 * playing.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance { get; private set; }

    public AudioSource Music;
    public AudioSource Sounds;

    [HideInInspector]
    public float Volume = 0.9f;

    [HideInInspector]
    public float SoundVolume = 0.9f;

    public AudioClip[] sounds;
    /*
        0 - MouseEntered
        1 - MouseDown
        2 - CraftAll
        3 - GameOver
        4 - CraftOne
        5 - CraftTwo
        6 - CraftThree
        7 - CraftFour
        8 - CraftFive
        9 - Remove
        10 - Settings Mouse Enter
        11 - Settings Mouse Down
        12 - No Craft
    */

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            Music.Play();

            if(!PlayerPrefs.HasKey("MusicVolume"))
            {
                PlayerPrefs.SetFloat("MusicVolume", 0.9f);
            }
            SetVolume(PlayerPrefs.GetFloat("MusicVolume"));

            if (!PlayerPrefs.HasKey("SoundVolume"))
            {
                PlayerPrefs.SetFloat("SoundVolume", 0.9f);
            }
            SetSoundVolume(PlayerPrefs.GetFloat("SoundVolume"));
            return;
        }

        // A copy from a reloaded scene removes itself, so the music keeps playing without
        // restarting.
        Destroy(this.gameObject);
    }

    public void PlaySound(int SoundNumber)
    {
        Sounds.clip = sounds[SoundNumber];
        // Reapplies SoundVolume on every play; SetSoundVolume keeps it up to date.
        Sounds.volume = SoundVolume;
        Sounds.Play();
    }

    /// <summary>
    /// This changes only the playing source; the Volume field is written separately by
    /// VolumeController.
    /// </summary>
    public void SetVolume(float Volume)
    {
        Music.volume = Volume;
    }

    public void SetSoundVolume(float Volume)
    {
        SoundVolume = Volume;
        Sounds.volume = Volume;
    }
}
