using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    public Slider MusicSlider;
    public Slider EffectSlider;

    private bool instantiated = false;

    /// <summary>
    /// False until Start has moved the sliders to the saved volumes, so an earlier save cannot write
    /// the sliders' scene values over them.
    /// </summary>
    public bool Instantiated
    {
        get { return instantiated; }
    }

    void Start()
    {
        MusicSlider.value = SaveManager.GetMusicVolume();
        EffectSlider.value = SaveManager.GetAudioEffectVolume();

        // Listeners are added after the saved values are in place, so setting them saves nothing.
        MusicSlider.onValueChanged.AddListener(value => SaveSliderSettings());
        EffectSlider.onValueChanged.AddListener(value => SaveSliderSettings());

        instantiated = true;
    }

    public void SaveSliderSettings()
    {
        SaveManager.SetMusicVolume(MusicSlider.value);
        SaveManager.SetAudioEffectVolume(EffectSlider.value);
        SoundManagerWwise.Instance.ApplyVolumes();
    }
}
