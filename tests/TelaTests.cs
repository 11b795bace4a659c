/*
 * Checks the in-game screens of the Wave scene. Escape pauses with the options and their submenus,
 * and R opens the restart screen whose buttons load scenes. It also checks the scrolling
 * background and the storing and showing of a new score record. Pausing is read from
 * Time.timeScale, 0 paused and 1 running, and open panels from Abertos, where an empty string
 * means none.
 */
using UnityEngine;
using Xunit;

public class TelaTests : Jogo
{
    [Fact]
    public void EscapePausesWithTheOptionsAndMenuMovesBetweenItsPanels()
    {
        Sessao sessao = new Sessao("Wave");
        sessao.Executar("Escape");
        Assert.Equal((0f, "painelOpcoes"), (Time.timeScale, Abertos()));
        sessao.Executar("click Menu.AbrirMenuSounds");
        Assert.Equal("painelMenuSounds", Abertos());
        // Escape from a submenu closes every panel and resumes, not just the submenu.
        sessao.Executar("Escape");
        Assert.Equal((1f, ""), (Time.timeScale, Abertos()));

        sessao.Executar("Escape");
        string[,] passos =
        {
            { "AbrirResolution", "painelMenuResolution" }, { "fecharResolution", "painelOpcoes" }, { "AbrirMenuQuality", "painelMenuQuality" },
            { "FecharMenuQuality", "painelOpcoes" }, { "AbrirMenuSounds", "painelMenuSounds" }, { "FecharMenuSounds", "painelOpcoes" },
            { "fecharOpcoes", "" }, { "AbrirOpcoes", "painelOpcoes" },
        };
        for (int i = 0; i < passos.GetLength(0); i++)
        {
            sessao.Executar("click Menu." + passos[i, 0]);
            Assert.Equal(passos[i, 1], Abertos());
        }
        // fecharOpcoes closed everything, and reopening the options by button leaves time running,
        // unlike Escape.
        Assert.Equal(1f, Time.timeScale);
        sessao.Executar("click Menu.SairJogo");
        Assert.Equal("SampleScene", Engine.sceneName);
    }

    [Fact]
    public void RPausesWithTheRestartScreenAndTheButtonsLoadTheirScenes()
    {
        Sessao sessao = new Sessao("Wave");
        sessao.Executar("R");
        Assert.Equal((0f, "telaReiniciar"), (Time.timeScale, Abertos()));
        // While the restart screen is up, Escape changes neither the pause nor the panel.
        sessao.Executar("Escape");
        Assert.Equal((0f, "telaReiniciar"), (Time.timeScale, Abertos()));
        sessao.Executar("click UndoMenu.fecharTelaReiniciar");
        Assert.Equal((1f, ""), (Time.timeScale, Abertos()));

        GameObject player = GameObject.Find("Player");
        sessao.Executar("R");
        sessao.Executar("click UndoMenu.Reiniciar");
        Assert.Equal(("Wave", 1f), (Engine.sceneName, Time.timeScale));
        // Reiniciar reloads Wave, so the old Player object is gone, a new one exists and time runs
        // again.
        Assert.False(player);
        Assert.True(GameObject.Find("Player"));
        sessao.Executar("click UndoMenu.Voltar");
        Assert.Equal("SampleScene", Engine.sceneName);
        sessao.Executar("click Options.Voltar");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void BackgroundScrollsWithTime()
    {
        Sessao sessao = new Sessao("Wave");
        Material material = Um<InfiniteBackground>().GetComponent<Renderer>().material;
        float antes = material.mainTextureOffset.x;
        sessao.Frames(1f);
        // The texture offset grows by one unit per second of play.
        Assert.Equal(antes + 1f, material.mainTextureOffset.x, 2);
    }

    [Fact]
    public void KillingAnEnemyScoresAndANewRecordIsStoredAndShownInTheMenu()
    {
        // A stored record of 10 is set before the scene loads, so the kill must beat it.
        PlayerPrefs.SetInt("Score", 10);
        Sessao sessao = new Sessao("Wave");
        GameObject slime = SemOndas()[0].enemyPrefab;
        Player.forcaAtaque = 100f;
        Atributos alvo = Parado(slime, sessao);
        alvo.transform.position = new Vector3(Player.transform.position.x + 1.5f, 0.5f, 0f);
        Assert.Equal("10", Texto("Recorde"));

        sessao.Executar("Fire1");
        Assert.False(alvo);
        // Points are the enemy's maxLife times multPontos, cast to int.
        int pontos = (int)(alvo.maxLife * Player.multPontos);
        Assert.Equal("Pontos: " + pontos, Texto("Pontos"));
        Assert.Equal("Novo Recorde!", Texto("RecordeTitulo"));
        Assert.Equal(pontos, PlayerPrefs.GetInt("Score"));
        sessao.Executar("click Menu.SairJogo");
        // Back in the menu, the Recorde text shows the newly stored score.
        Assert.Equal(pontos.ToString(), Texto("Recorde"));
    }
}
