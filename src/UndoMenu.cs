/*
 * Handles scene navigation and the restart prompt. Voltar loads "SampleScene" and Reiniciar loads
 * "Wave". Pressing R or calling AbrirTelaReiniciar freezes time, closes TelaController's menus and
 * shows the restart panel, and fecharTelaReiniciar hides it again and resumes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UndoMenu : MonoBehaviour
{
    public string cena;
    
    // CAIXA DE AVISO PARA APARECER AO FECHAR A JANELA
    [SerializeField] private GameObject painelSairJogo;

    [SerializeField] private GameObject telaReiniciar;

    public TelaController telaController;

    public void Voltar() {
        SceneManager.LoadScene("SampleScene");
    }

    public void fecharSairJogo() {
        painelSairJogo.SetActive(false);
    }

    public void AbrirTelaReiniciar() {
        Time.timeScale = 0f;
        // The config menus are closed first so the restart panel is the only screen open while
        // time is frozen.
        telaController.fecharItensMenu();
        telaReiniciar.SetActive(true);
    }

    public void fecharTelaReiniciar() {
        telaReiniciar.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Reiniciar() {
        SceneManager.LoadScene("Wave");
    }
    
    private void Update() {
        if (Input.GetKeyDown(KeyCode.R)) {
            AbrirTelaReiniciar();
        }
    }
}
