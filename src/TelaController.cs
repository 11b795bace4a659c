/*
 * Manages pause screens by toggling panels along with Time.timeScale between 0 and 1, and pause
 * mirrors whether time is frozen. Escape calls AbrirConfig to toggle the config menu, TelaDeath
 * toggles the death panel the same way, and UndoMenu calls fecharItensMenu before showing its
 * restart screen.
 */
using UnityEngine;

public class TelaController : MonoBehaviour
{
    public GameObject telaConfig;
    public GameObject telaResolution;
    public GameObject telaSound;
    public GameObject telaQuality;
    public GameObject telaExit;
    public GameObject telaPlayer;
    public GameObject telaDeath;

    public bool pause;

    private void Awake() {
        Time.timeScale = 1f; // ISSO AQUI É PRA RESETAR O TIMESCALE CASO ELE TENHA PAUSADO O JOGO
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            AbrirConfig();
        }
    }

    public void TelaDeath() {
        telaDeath.SetActive(!telaDeath.activeSelf);
        // Pause follows the time scale, not the panel. From running play, the first call shows the
        // panel and stops time, and a second call hides it and resumes.
        if (Time.timeScale == 0f) {
            pause = false;
            Time.timeScale = 1f;
        }else {
            pause = true;
            Time.timeScale = 0f;
        }
    }

    public void AbrirTelaExit() {
        telaExit.SetActive(true);
    }

    public void AbrirConfig() {
        // COM O TEMPO PARADO POR OUTRA TELA (MORTE, REINICIAR OU UPGRADE) O ESC NÃO RETOMA O JOGO
        if (Time.timeScale == 0f && !telaConfig.activeSelf && !telaResolution.activeSelf && !telaSound.activeSelf && !telaQuality.activeSelf) {
            return;
        }
        telaConfig.SetActive(!telaConfig.activeSelf);
        // Resuming also closes the resolution, sound and quality subpanels, so Escape from any of
        // them closes the whole menu and unpauses.
        if (Time.timeScale == 0f) {
            pause = false;
            Time.timeScale = 1f;
            fecharItensMenu();
        }else {
            pause = true;
            Time.timeScale = 0f;
        }
    }

    public void fecharItensMenu() {
        telaConfig.SetActive(false);
        telaResolution.SetActive(false);
        telaSound.SetActive(false);
        telaQuality.SetActive(false);
    }
}
