/*
 * When its object is destroyed, removes that object from the spawnedEnemies list of the
 * WaveSpawner found by tag, and skips this if no such object exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveTracker : MonoBehaviour
{
    void OnDestroy()
    {
        if (GameObject.FindGameObjectWithTag("WaveSpawner") != null) {
            GameObject.FindGameObjectWithTag("WaveSpawner").GetComponent<WaveSpawner>().spawnedEnemies.Remove(this.gameObject);
        }
    }
}
