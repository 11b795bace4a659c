/*
 * Drives the in-game options panels. All four panels start hidden; each submenu opener hides the
 * options panel and each closer shows it again, so a submenu replaces options on screen. Closing
 * options restores normal game speed, and SairJogo leaves for SampleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    [SerializeField] private GameObject painelOpcoes;
    [SerializeField] private GameObject painelMenuResolution;
    [SerializeField] private GameObject painelMenuQuality;
    [SerializeField] private GameObject painelMenuSounds; 

    /// <summary>
    /// Hiding every panel on wake means the menu starts closed whatever the scene saved.
    /// </summary>
    private void Awake()
    {
        painelOpcoes.SetActive(false);
        painelMenuResolution.SetActive(false);
        painelMenuQuality.SetActive(false);
        painelMenuSounds.SetActive(false);
    }

    public void AbrirMenuSounds()
    {
        painelMenuSounds.SetActive(true);
        painelOpcoes.SetActive(false);
    }
     public void FecharMenuSounds()
    {
        painelMenuSounds.SetActive(false);
        painelOpcoes.SetActive(true);
    }
    public void AbrirMenuQuality()
    {
        painelMenuQuality.SetActive(true);
        painelOpcoes.SetActive(false);
    }
     public void FecharMenuQuality()
    {
        painelMenuQuality.SetActive(false);
        painelOpcoes.SetActive(true);
    }

    /// <summary>
    /// Opening options leaves the other panels and the time scale unchanged.
    /// </summary>
    public void AbrirOpcoes()
    {
        painelOpcoes.SetActive(true);
    }

    public void AbrirResolution()
    {
        painelMenuResolution.SetActive(true);
        painelOpcoes.SetActive(false);
    }

    public void fecharResolution()
    {
        painelMenuResolution.SetActive(false);
        painelOpcoes.SetActive(true);
    }
     public void fecharOpcoes()
    {
        painelOpcoes.SetActive(false);
        // Time.timeScale 1 restores normal game speed when options close.
        Time.timeScale = 1;
    }

    public void SairJogo()
    {
          // The scene is loaded by name and must be included in the build.
          SceneManager.LoadScene("SampleScene");
    }
}
