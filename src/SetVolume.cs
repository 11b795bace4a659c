/*
 * Keeps music and effects volume in PlayerPrefs. Awake sets the sliders to the saved values, the
 * slider callbacks store new values, and Update copies the saved values onto the two audio sources
 * every frame, so a change is heard on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetVolume : MonoBehaviour
{
    public AudioSource musicaVolume;
    public AudioSource effectVolume;
    public Slider musicaSlider;
    public Slider effectsSlider;
    public float musicaVolumeController;
    public float effectsVolumeController;

   public void Awake()
{
    musicaSlider.value = PlayerPrefs.GetFloat("volumeMusical");
    musicaVolumeController = PlayerPrefs.GetFloat("volumeMusical");

    effectsSlider.value = PlayerPrefs.GetFloat("volumeEffects");
    effectsVolumeController = PlayerPrefs.GetFloat("volumeEffects");
}

    /// <summary>
    /// Reading PlayerPrefs each frame also picks up values written by any other menu.
    /// </summary>
    public void Update()
{
    musicaVolume.volume = PlayerPrefs.GetFloat("volumeMusical");
    effectVolume.volume = PlayerPrefs.GetFloat("volumeEffects");
}
    /// <summary>
    /// Stored as given; AudioSource volume takes values from 0 to 1.
    /// </summary>
    public void VolumeMusical(float value)
    {
        PlayerPrefs.SetFloat("volumeMusical", value);
    }

    /// <summary>
    /// Ghost reads this same key and plays at a fifth of it.
    /// </summary>
    public void VolumeEffects(float value)
    {
        PlayerPrefs.SetFloat("volumeEffects", value);
    }
}
