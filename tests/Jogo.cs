using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no stored preferences and the same random draws, and plays its scene
// through example/'s Sessao as the program does.
public abstract class Jogo : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Jogo()
    {
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() => File.Delete(prefs);

    protected static T Um<T>() => Engine.Find<T>().First();

    protected static string Texto(string nome) => Engine.Find<TMP_Text>().First(t => t.gameObject.name == nome).text;

    protected static bool Mostra(string painel) => Cenas.paineis.Any(p => p && p.name == painel && p.activeInHierarchy);

    protected static MovimentController Player => Um<MovimentController>();

    // Empties the first wave and keeps ghosts away, so that a test places its own enemies; gives
    // back the wave's enemy prefabs.
    protected static List<Enemy> SemOndas()
    {
        WaveSpawner spawner = Um<WaveSpawner>();
        List<Enemy> inimigos = spawner.enemies;
        spawner.enemies = new List<Enemy>();
        spawner.GenerateWave();
        spawner.nextWave = false;
        spawner.spawnedEnemies.ForEach(Object.Destroy);
        Um<GhostAndBatGenerator>().generateGhost = false;
        return inimigos;
    }

    // The wave's entry for a spawned enemy, found by the prefab's name.
    protected static Enemy Origem(GameObject inimigo)
        => Um<WaveSpawner>().enemies.First(e => inimigo.name.StartsWith(e.enemyPrefab.name));

    // Puts a copy of the prefab on the ground at x, as the spawner does.
    protected static GameObject Criar(GameObject prefab, float x)
        => Object.Instantiate(prefab, new Vector3(x, prefab.GetComponent<Collider2D>().size.y / 2f, 0f), Quaternion.identity);

    // A slime held still by Hurting once its Start has run, away from the player.
    protected static Atributos Parado(GameObject slime, Sessao sessao)
    {
        Atributos atributos = Criar(slime, 15f).GetComponent<Atributos>();
        sessao.Frames(0.02f);
        atributos.Hurting(atributos.GetComponent<Movimento>(), true);
        sessao.Frames(2f);
        return atributos;
    }

    // The open panels but the player's screen and the tutorial, in the order of the layout.
    protected static string Abertos()
        => string.Join(",", Cenas.paineis.Where(p => p && p.activeInHierarchy && p.name != "TelaPlayer" && p.name != "Tutorial").Select(p => p.name));

    // Runs frames until the condition holds or the time is up; gives back the time it took.
    protected static float Esperar(Sessao sessao, Func<bool> condicao, float maximo)
    {
        float tempo = 0f;
        while (!condicao() && tempo < maximo)
        {
            sessao.Frames(Sessao.Passo);
            tempo += Sessao.Passo;
        }
        return tempo;
    }
}
