/*
 * Binds the sound and music sliders to saved volumes. Start loads each volume from PlayerPrefs,
 * using 0.9 when none is saved, into its slider and percent label. Each update method refreshes
 * its label, saves the value and applies it through MusicController.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VolumeController : MonoBehaviour
{
    public Slider SoundSlider;
    public TextMeshProUGUI SoundText;
    string SoundTextToDisplay;

    public Slider MusicSlider;
    public TextMeshProUGUI MusicText;
    string MusicTextToDisplay;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("SoundVolume"))
        {
            PlayerPrefs.SetFloat("SoundVolume", 0.9f);
        }

        SoundSlider.value = PlayerPrefs.GetFloat("SoundVolume");
        // The label shows the value as a rounded percentage, so 0.9 becomes 90%.
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100f).ToString() + "%";
        SoundText.text = SoundTextToDisplay;

        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.9f);
        }

        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100f).ToString() + "%";
        MusicText.text = MusicTextToDisplay;
    }

    public void UpdateVolume()
    {
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100f).ToString() + "%";
        SoundText.text = SoundTextToDisplay;
        // Writes SoundVolume directly; SetSoundVolume below writes it again and also updates the
        // playing source.
        MusicController.Instance.SoundVolume = SoundSlider.value;
        PlayerPrefs.SetFloat("SoundVolume", SoundSlider.value);
        PlayerPrefs.Save();
        MusicController.Instance.SetSoundVolume(SoundSlider.value);
    }

    public void UpdateMusicVolume()
    {
        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100f).ToString() + "%";
        MusicText.text = MusicTextToDisplay;
        // This only stores Volume; SetVolume below changes the playing music.
        MusicController.Instance.Volume = MusicSlider.value;
        PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
        PlayerPrefs.Save();
        MusicController.Instance.SetVolume(MusicSlider.value);
    }

}
