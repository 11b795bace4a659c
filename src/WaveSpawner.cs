/*
 * Draws each wave's enemies from a budget of currWave * 10 by their costs and spawns them one by
 * one over the wave's duration at random spawn points. Once a running wave has spawned its queue
 * and every spawned enemy is gone, the wave goes up and refreshWave opens the upgrade screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveSpawner : MonoBehaviour
{
    [Header("Inimigos")]
    public List<Enemy> enemies = new List<Enemy>();
    public List<GameObject> spawnedEnemies = new List<GameObject>();
    private List<GameObject> enemiesToSpawn = new List<GameObject>();

    [Header("Wave")]
    public int currWave = 1;
    public float waveDuration = 10f;
    public Transform[] spawnLocations;
    private float spawnInterval;
    private float spawnTimer;

    [Header("Boleans")]
    public bool nextWave;
    public bool refreshWave;

    void Start()
    {
        nextWave = true;
        GenerateWave();
    }

    void Update()
    {
        if (spawnTimer > 0)
        {
            spawnTimer -= Time.deltaTime;
        }
        else if (enemiesToSpawn.Count > 0)
        {
            Transform spawnLocation = spawnLocations[Random.Range(0, spawnLocations.Length)];
            GameObject enemy = Instantiate(enemiesToSpawn[0], spawnLocation.position, Quaternion.identity);
            enemiesToSpawn.RemoveAt(0);
            spawnedEnemies.Add(enemy);
            spawnTimer = spawnInterval;
        }
        else if (nextWave && spawnedEnemies.Count == 0)
        {
            currWave++;
            nextWave = false;
            refreshWave = true;
        }
    }

    public void GenerateWave()
    {
        int waveValue = currWave * 10;
        enemiesToSpawn.Clear();

        while (true)
        {
            List<Enemy> cabem = enemies.FindAll(enemy => enemy.cost <= waveValue);
            if (cabem.Count == 0)
            {
                break;
            }
            Enemy sorteado = cabem[Random.Range(0, cabem.Count)];
            enemiesToSpawn.Add(sorteado.enemyPrefab);
            waveValue -= sorteado.cost;
        }

        spawnInterval = enemiesToSpawn.Count > 0 ? waveDuration / enemiesToSpawn.Count : 0;
        spawnTimer = 0;
    }
}
