/*
 * Runs the Wave scene to check how waves proceed. It covers the first wave's spending, the paused
 * upgrade screen after a cleared wave, and the tutorial shown only in wave 1. It then covers
 * upgrade rerolls, confirming and declining, the five upgrade effects each followed by a 3-2-1
 * countdown, and ghosts and bats crossing the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Jogo
{
    [Fact]
    public void ClearingTheFirstWaveOpensTheUpgradeScreenPaused()
    {
        Sessao sessao = new Sessao("Wave");
        WaveSpawner spawner = Um<WaveSpawner>();
        sessao.Frames(spawner.waveDuration);
        int gasto = spawner.spawnedEnemies.Sum(e => Origem(e).cost);
        // The budget of 10 must be spent until the remainder is below the cheapest enemy cost.
        Assert.True(gasto <= 10 && 10 - gasto < spawner.enemies.Min(i => i.cost), "spent " + gasto);
        Assert.False(Mostra("UpgradeTela"));

        foreach (Atributos inimigo in Engine.Find<Atributos>())
        {
            // Each enemy is killed by dealing its full remaining life to itself.
            inimigo.recebeDano(inimigo, inimigo.vida, false, false, true);
        }
        sessao.Frames(0.1f);
        Assert.Equal(2, spawner.currWave);
        Assert.True(Mostra("UpgradeTela") && !Mostra("TelaPlayer"));
        Assert.Contains("paused", sessao.Tela());
    }

    [Fact]
    public void TutorialShowsInTheFirstWaveOnly()
    {
        Sessao sessao = new Sessao("Wave");
        Assert.True(Mostra("Tutorial"));
        Um<WaveSpawner>().currWave = 2;
        sessao.Frames(0.02f);
        Assert.False(Mostra("Tutorial"));
    }

    [Fact]
    public void UpgradesRerollThenTheConfirmedOneAppliesAndTheNextWaveStarts()
    {
        Sessao sessao = new Sessao("Wave");
        List<Enemy> inimigos = SemOndas();
        WaveSpawner spawner = Um<WaveSpawner>();
        Upgrade upgrade = Um<Upgrade>();
        spawner.nextWave = true;
        sessao.Frames(0.1f);
        Assert.True(Mostra("UpgradeTela"));
        Assert.Equal("Atualizar (3)", Texto("Atualizar"));
        string[] Opcoes() => Enumerable.Range(1, 4).Select(i => Texto("NomeOpcao" + i) + ": " + Texto("DescricaoOpcao" + i)).ToArray();
        // No option may have both its name and description empty.
        Assert.DoesNotContain(": ", Opcoes());
        for (int i = 0; i < 3; i++)
        {
            sessao.Executar("click Upgrade.Refresh");
        }
        // Three rerolls are allowed; a fourth Refresh leaves the four options unchanged.
        Assert.Equal("Atualizar (0)", Texto("Atualizar"));
        string[] ultimas = Opcoes();
        sessao.Executar("click Upgrade.Refresh");
        Assert.Equal(ultimas, Opcoes());

        sessao.Executar("click Upgrade.ChoseOption2");
        // The confirm screen opens as the second shown panel, with text built from the option name
        // and its percentage; declining leaves only the upgrade screen.
        Assert.Equal("ConfirmarTela", Abertos().Split(',')[1]);
        Assert.Equal(Texto("NomeOpcao2") + " (" + upgrade.quantidadeEfeito2 + "%) ?", Texto("Confirmar"));
        sessao.Executar("click Upgrade.NegarChoseOption");
        Assert.Equal("UpgradeTela", Abertos());

        // Life, points, strength, healing and armour, each at 20, from life 100 of 200.
        (float, float, float, float, float)[] esperados = { (240f, 148f, 1f, 10f, 0f), (200f, 100f, 1.2f, 10f, 0f), (200f, 100f, 1f, 12f, 0f), (200f, 140f, 1f, 10f, 0f), (200f, 100f, 1f, 10f, 20f) };
        MovimentController p = Player;
        // Each effect id 1 to 5 gets amount 20. Id 1 gives total life 240 and life 148, id 2 sets
        // multPontos to 1.2, id 3 sets forcaAtaque to 12, id 4 heals to 140, and id 5 adds 20
        // armour.
        for (int efeito = 1; efeito <= 5; efeito++)
        {
            Assert.True(Mostra("UpgradeTela"));
            (p.totalLife, p.Vida, p.multPontos, p.forcaAtaque, p.protection) = (200f, 100f, 1f, 10f, 0f);
            (upgrade.idEffect1, upgrade.quantidadeEfeito1) = (efeito, 20f);
            // The original enemy list is put back only before the last effect, so only the final
            // wave spawns enemies and a ghost.
            spawner.enemies = efeito == 5 ? inimigos : spawner.enemies;
            sessao.Executar("click Upgrade.ChoseOption1");
            sessao.Executar("click Upgrade.ConfirmarChoseOption");
            Assert.Equal(esperados[efeito - 1], (p.totalLife, p.Vida, p.multPontos, p.forcaAtaque, p.protection));
            Assert.Matches("sounds: .*upgrade", sessao.Tela());
            // Confirming starts a countdown of 3, 2, 1 a second apart, after which the wait screen
            // hides.
            foreach (string contagem in new[] { "3", "2", "1" })
            {
                Assert.Equal(contagem, Texto("Contagem"));
                sessao.Frames(1f);
            }
            sessao.Frames(0.1f);
            Assert.False(Mostra("WaitTela"));
        }
        Assert.NotEmpty(spawner.spawnedEnemies);
        Assert.True(Esperar(sessao, () => Engine.Find<Ghost>().Any(), 8f) < 8f, "a ghost comes with the wave");
    }

    [Fact]
    public void GhostsAndBatsFlyAcrossAndLeave()
    {
        Sessao sessao = new Sessao("Wave");
        SemOndas();
        Um<GhostAndBatGenerator>().generateGhost = true;
        Esperar(sessao, () => Engine.Find<Ghost>().Any(), 8f);
        Transform fantasma = Um<Ghost>().transform;
        // A ghost appears at x = 21 or -21 and is gone 13 to 15 seconds later.
        Assert.Equal(21f, Math.Abs(fantasma.position.x));
        Assert.InRange(Esperar(sessao, () => !fantasma, 20f), 13f, 15f);

        // A bat is caught on a frame where it sits at its spawn x. It must move 5 units in the
        // next second and later be removed.
        Esperar(sessao, () => Engine.Find<batFly>().Any(b => b.transform.position.x == b.spawnPosition.x), 16f);
        Transform morcego = Engine.Find<batFly>().First(b => b.transform.position.x == b.spawnPosition.x).transform;
        float x = morcego.position.x;
        sessao.Frames(1f);
        Assert.Equal(5f, Math.Abs(morcego.position.x - x), 1);
        Esperar(sessao, () => !morcego, 12f);
        Assert.False(morcego);
    }
}
