/*
 * Voltar returns to the main menu by loading the "MainMenu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    public void Voltar() {
        SceneManager.LoadScene("MainMenu");   
    }
}
