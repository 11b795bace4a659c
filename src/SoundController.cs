/*
 * Keeps the music and effects volumes in step across the sliders, the background AudioSource and
 * the PlayerPrefs keys "volumeMusical" and "volumeEffects". MovimentController reads the effects
 * key every frame. Awake loads both values (default 1) into the sliders and fields, and
 * VolumeMusical and VolumeEffects change the fields. Update pushes the fields to the music source
 * and to PlayerPrefs every frame. The mute icon shows muted only when both volumes are 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    [SerializeField] private AudioSource fundoMusical;
    [SerializeField] private Sprite somLigadoSprite;
    [SerializeField] private Sprite somDesligadoSprite;
    [SerializeField] private Image muteImage;
    private bool estadoSom = true;

    public Slider musicaSlider;
    public Slider effectsSlider;

    public float musicaVolumeController;
    public float effectsVolumeController;

    public void Awake() {
        Debug.Log("VolumeMusical: " + PlayerPrefs.GetFloat("volumeMusical", 1f));
        musicaSlider.value = PlayerPrefs.GetFloat("volumeMusical", 1f);
        musicaVolumeController = PlayerPrefs.GetFloat("volumeMusical", 1f);
        effectsSlider.value = PlayerPrefs.GetFloat("volumeEffects", 1f);
        effectsVolumeController = PlayerPrefs.GetFloat("volumeEffects", 1f);
    }

    public void Update() {
        fundoMusical.volume = musicaVolumeController;

        PlayerPrefs.SetFloat("volumeMusical", musicaVolumeController);
        PlayerPrefs.SetFloat("volumeEffects", effectsVolumeController);

        // estadoSom is recomputed here from the volumes, so LigarDesligarSom starts from the
        // current volumes. If either is above 0, a press mutes both; if both are 0, it sets both
        // to 1.
        if (musicaVolumeController != 0f || effectsVolumeController != 0f) {
            muteImage.sprite = somLigadoSprite;
            estadoSom = true;
        } else {
            muteImage.sprite = somDesligadoSprite;
            estadoSom = false;
        }
    }

    public void LigarDesligarSom()
    {
        estadoSom = !estadoSom;
        if (estadoSom)
        {
            musicaVolumeController = 1f;
            musicaSlider.value = 1f;
            effectsSlider.value = 1f;
            effectsVolumeController = 1f;
            muteImage.sprite = somLigadoSprite;
        }
        else
        {
            musicaVolumeController = 0f;
            musicaSlider.value = 0f;
            effectsSlider.value = 0f;
            effectsVolumeController = 0f;
            muteImage.sprite = somDesligadoSprite;
        }
    }

    public void VolumeMusical(float value)
    {
        musicaVolumeController = value;
    }

    public void VolumeEffects(float value)
    {
        effectsVolumeController = value;
    }
}
