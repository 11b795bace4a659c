/*
 * Drives the main menu scene through a session, clicking handler methods by name and checking the
 * shown panels, the loaded scene, and the values that reach sliders, audio sources, screen
 * settings and text fields. Each test opens its own SampleScene session. The nickname test also
 * opens a Wave session first to read the default name. Commands are plain strings such as "click
 * Class.Method argument", "type Field text" and "pick Dropdown index".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Jogo
{
    [Fact]
    public void OpenersShowTheirPanelAndClosersGoBack()
    {
        Sessao sessao = new Sessao("SampleScene");
        // The trailing newline ends the "panels: " line right after painelMenuPrincipal, so the
        // main panel must be the only one open at start.
        Assert.Contains("panels: painelMenuPrincipal\n", sessao.Tela());
        // Each row is a click and the single panel expected after it. The order matters, because a
        // closer is expected to return to the panel its opener was clicked from. For example,
        // FecharMenuPainel after AbrirMenuPainel goes back to painelNovoJogo, not to the main
        // menu.
        string[,] passos =
        {
            { "AbrirMenuNovoJogo", "painelNovoJogo" }, { "AbrirMenuPainel", "painelMenuPainel" }, { "FecharMenuPainel", "painelNovoJogo" },
            { "IniciarJogo", "painelIniciar" }, { "FecharIniciarJogo", "painelNovoJogo" }, { "FecharMenuNovoJogo", "painelMenuPrincipal" },
            { "AbrirOpcoes", "painelOpcoes" }, { "AbrirResolution", "painelMenuResolution" }, { "fecharResolution", "painelOpcoes" },
            { "AbrirMenuSounds", "painelMenuSounds" }, { "FecharMenuSounds", "painelOpcoes" }, { "AbrirMenuQuality", "painelMenuQuality" },
            { "FecharMenuQuality", "painelOpcoes" }, { "fecharOpcoes", "painelMenuPrincipal" }, { "fecharSairJogo", "painelMenuPrincipal" },
        };
        for (int i = 0; i < passos.GetLength(0); i++)
        {
            sessao.Executar("click MenuPrincipalManager." + passos[i, 0]);
            // The whole panel list is compared, so any panel left open by an earlier step fails
            // this step.
            Assert.Equal(passos[i, 1], Abertos());
        }
    }

    [Fact]
    public void JogarLoadsTheGameWithTheTypedNickname()
    {
        // Before any nickname is typed, the Wave scene shows "Player" in the Nome text.
        new Sessao("Wave");
        Assert.Equal("Player", Texto("Nome"));

        Sessao sessao = new Sessao("SampleScene");
        sessao.Executar("type Nickname Akira");
        sessao.Executar("click MenuPrincipalManager.Jogar");
        // Jogar must load Wave and carry the typed nickname into both the Nome text and the screen
        // dump.
        Assert.Equal("Wave", Engine.sceneName);
        Assert.Equal("Akira", Texto("Nome"));
        Assert.Contains("Nome \"Akira\"", sessao.Tela());
    }

    [Fact]
    public void SairJogoEndsTheProgram()
    {
        Sessao sessao = new Sessao("SampleScene");
        sessao.Executar("click MenuPrincipalManager.SairJogo");
        // SairJogo ends the session itself instead of switching scenes.
        Assert.True(sessao.Terminou);
    }

    [Fact]
    public void SoundSettingsReachTheSources()
    {
        Sessao sessao = new Sessao("SampleScene");
        SoundController som = Um<SoundController>();
        // The music source is found by its object name; the effects source is looked up the same
        // way after the scene change.
        AudioSource musica = Engine.Find<AudioSource>().First(a => a.gameObject.name == "Musica");
        // Both sliders and the music volume start at full, 1.
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { som.musicaSlider.value, som.effectsSlider.value, musica.volume });
        sessao.Executar("click SoundController.VolumeMusical 0.5");
        Assert.Equal(0.5f, musica.volume);

        // The button toggles. The first click zeroes both controller fields, both sliders and the
        // music volume and shows the "som desligado" sprite. The second click sets all five back
        // to 1 and shows "som ligado".
        sessao.Executar("click SoundController.LigarDesligarSom");
        Assert.Equal(new[] { 0f, 0f, 0f, 0f, 0f }, new[] { som.musicaVolumeController, som.effectsVolumeController, som.musicaSlider.value, som.effectsSlider.value, musica.volume });
        Assert.Equal("som desligado", Um<UnityEngine.UI.Image>().sprite.name);
        sessao.Executar("click SoundController.LigarDesligarSom");
        Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f }, new[] { som.musicaVolumeController, som.effectsVolumeController, som.musicaSlider.value, som.effectsSlider.value, musica.volume });
        Assert.Equal("som ligado", Um<UnityEngine.UI.Image>().sprite.name);

        // Only the music level is set to 0.25 before Jogar. In Wave the music source and the
        // SetVolume music slider must read 0.25 while the effects source stays at 1, so the
        // setting outlives the scene load.
        sessao.Executar("click SoundController.VolumeMusical 0.25");
        sessao.Executar("click MenuPrincipalManager.Jogar");
        Assert.Equal(0.25f, Engine.Find<AudioSource>().First(a => a.gameObject.name == "Musica").volume);
        Assert.Equal(1f, Engine.Find<AudioSource>().First(a => a.gameObject.name == "Efeitos").volume);
        Assert.Equal(0.25f, Um<SetVolume>().musicaSlider.value);
    }

    [Fact]
    public void EachButtonSetsItsResolutionOrQuality()
    {
        Sessao sessao = new Sessao("SampleScene");
        (string, int, int, bool)[] resolucoes = { ("Resolution01", 1920, 1080, true), ("Resolution02", 1920, 1080, false), ("Resolution03", 1280, 720, false) };
        foreach ((string botao, int largura, int altura, bool cheia) in resolucoes)
        {
            sessao.Executar("click NewBehaviourScript." + botao);
            Assert.Equal((largura, altura, cheia), (Screen.width, Screen.height, Screen.fullScreen));
        }
        // Buttons quality01 to quality05 map to levels 0 to 4, so the button number is the level
        // plus one.
        for (int nivel = 0; nivel < 5; nivel++)
        {
            sessao.Executar("click NewBehaviourScript.quality0" + (nivel + 1));
            Assert.Equal(nivel, QualitySettings.level);
        }
        // The dump reflects the last choices made, Resolution03 and quality05.
        Assert.Contains("resolution 1280x720 | quality 4", sessao.Tela());
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrTheError()
    {
        Sessao sessao = new Sessao("SampleScene");
        // The button writes both chosen indices on one line under a header. Index -1 on the
        // placeholder dropdown counts as no selection and gives the error text instead.
        sessao.Executar("pick DropdownWithoutPlaceholder 2");
        sessao.Executar("pick DropdownWithPlaceholder 1");
        sessao.Executar("click DropdownSample.OnButtonClick");
        Assert.Equal("Selected values:\n2 - 1", Texto("DropdownText"));
        sessao.Executar("pick DropdownWithPlaceholder -1");
        sessao.Executar("click DropdownSample.OnButtonClick");
        Assert.Equal("Error: Please make a selection", Texto("DropdownText"));
    }
}
