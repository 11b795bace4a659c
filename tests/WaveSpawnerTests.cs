/*
 * Builds a bare scene with one spawn point, a one-second wave and two enemy prefabs costing 7 and
 * 4. It runs about 1.2 seconds of frames, checks how a budget of 10 was spent, then clears the
 * wave and checks the counters and flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveSpawnerTests : Jogo
{
    [Fact]
    public void BudgetIsSpentByCostAndAClearedWaveRaisesTheNext()
    {
        WaveSpawner spawner = null;
        Engine.scenes["Ondas"] = () =>
        {
            GameObject caro = Engine.Prefab(new GameObject("Caro"));
            GameObject barato = Engine.Prefab(new GameObject("Barato"));
            spawner = new GameObject("WaveSpawner").AddComponent<WaveSpawner>();
            spawner.spawnLocations = new[] { new GameObject("Ponto").transform };
            spawner.waveDuration = 1f;
            spawner.enemies = new List<Enemy> { new Enemy { enemyPrefab = caro, cost = 7 }, new Enemy { enemyPrefab = barato, cost = 4 } };
        };
        Engine.LoadScene("Ondas");
        for (int i = 0; i < 60; i++) Engine.Frame(0.02f);

        int gasto = spawner.spawnedEnemies.Sum(e => e.name.StartsWith("Caro") ? 7 : 4);
        // Spending stops once what is left is below the cheapest cost. For example, 7 leaves 3,
        // and 4 + 4 leaves 2, both under 4.
        Assert.True(gasto <= 10 && 10 - gasto < 4, "spent " + gasto);
        Assert.False(spawner.refreshWave);

        // Destroying and clearing the tracked enemies counts as a cleared wave. One frame later
        // currWave is 2, refreshWave is set and nextWave is not.
        spawner.spawnedEnemies.ForEach(Object.Destroy);
        spawner.spawnedEnemies.Clear();
        Engine.Frame(0.02f);
        Assert.Equal(2, spawner.currWave);
        Assert.True(spawner.refreshWave);
        Assert.False(spawner.nextWave);
    }
}
