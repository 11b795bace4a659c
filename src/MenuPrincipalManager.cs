/*
 * Runs the main menu. Awake fills the nickname text from PlayerPrefs, and Jogar saves it back
 * before loading nameScene, so the name carries over between runs. The other methods swap pairs of
 * panels: the main panel leads to new game and options. New game leads to the start panel and
 * painelMenuPainel. Options lead to the resolution, quality and sounds panels, and each closer
 * shows the panel its opener hid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuPrincipalManager : MonoBehaviour
{
    public string nameScene;
    public TMP_Text nickname;
    [SerializeField] private GameObject painelMenuPrincipal;
    [SerializeField] private GameObject painelOpcoes;
    [SerializeField] private GameObject painelMenuResolution;
    [SerializeField] private GameObject painelNovoJogo;
    [SerializeField] private GameObject painelIniciar;
    [SerializeField] private GameObject painelMenuQuality;
    [SerializeField] private GameObject painelMenuPainel;
    [SerializeField] private GameObject painelMenuSounds; 
    [SerializeField] private GameObject painelSairJogo; 
    private void Awake()
    {
        // With no saved nickname, PlayerPrefs returns its default value.
        nickname.text = PlayerPrefs.GetString("nickname");
    }
    public void Jogar()
    {
        // Saving before the scene load keeps the typed name for the next time the menu wakes.
        PlayerPrefs.SetString("nickname",nickname.text);
        SceneManager.LoadScene(nameScene);
    }
    /// <summary>
    /// Returns from the exit panel to the main panel.
    /// </summary>
    public void fecharSairJogo()
    {
        painelMenuPrincipal.SetActive(true);
        painelSairJogo.SetActive(false);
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
    /// <summary>
    /// Reached from the new-game panel, which it hides.
    /// </summary>
    public void AbrirMenuPainel()
    {
        painelMenuPainel.SetActive(true);
        painelNovoJogo.SetActive(false);
    }
     public void FecharMenuPainel()
    {
        painelMenuPainel.SetActive(false);
        painelNovoJogo.SetActive(true);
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
    public void AbrirMenuNovoJogo()
    {
        painelNovoJogo.SetActive(true);
        painelMenuPrincipal.SetActive(false);
    }
    public void FecharMenuNovoJogo()
    {
        painelNovoJogo.SetActive(false);
        painelMenuPrincipal.SetActive(true);
    }
    /// <summary>
    /// The start panel also replaces the new-game panel rather than the main one.
    /// </summary>
    public void IniciarJogo()
    {
        painelIniciar.SetActive(true);
        painelNovoJogo.SetActive(false);
    }
    public void FecharIniciarJogo()
    {
        painelIniciar.SetActive(false);
        painelNovoJogo.SetActive(true);
    }
    /// <summary>
    /// Options hide the main panel, and fecharOpcoes shows it again.
    /// </summary>
    public void AbrirOpcoes()
    {
        painelMenuPrincipal.SetActive(false);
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
        painelMenuPrincipal.SetActive(true);
    }

    public void SairJogo()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }
}
