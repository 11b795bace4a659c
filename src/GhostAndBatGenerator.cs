/*
 * Spawns bats and ghosts around its own position, each on its own countdown. Bats come every 5 to
 * 15 seconds in groups of 1 or 2. A ghost appears once after 3 to 7 seconds, and then
 * generateGhost turns false, so no more ghosts come until something sets it back to true. Each
 * spawn is offset by a whole number from -5 to 4 on x and y.
 */
using UnityEngine;

public class GhostAndBatGenerator : MonoBehaviour
{
    private WaveSpawner waveSpawner;

    public GameObject ghostPrefab;
    public bool generateGhost;
    public float timeGhost;
    private int quantityGhost;

    public GameObject batPrefab;
    private float timeBats;
    private int quantityBats;

    private void Awake() 
    {
        waveSpawner = GameObject.Find("WaveSpawner").GetComponent<WaveSpawner>();
        generateGhost = true;
        timeBats = Random.Range(5f, 15f);
        timeGhost = Random.Range(3f, 7f);
    }

    void Update()
    {
        if (timeBats <= 0) {
            batGenerator();
            timeBats = Random.Range(5f, 15f);
        } else {
            timeBats -= Time.deltaTime;
        }

        if (generateGhost) {
            // Forced to 1 on every frame while armed, so ghostGenerator creates exactly one ghost.
            quantityGhost = 1;
            if (timeGhost <= 0) {
                ghostGenerator();
                generateGhost = false;
                // Resetting here means the next time generateGhost is set, a fresh 3 to 7 second
                // wait begins.
                timeGhost = Random.Range(3f, 7f);
            } else {
                timeGhost -= Time.deltaTime;
            }
        }
    }

    private void batGenerator() 
    {
        // The integer overload excludes the maximum, so this yields 1 or 2 bats.
        quantityBats = Random.Range(1, 3);
        for(int i = 0; i < quantityBats; i++) {
            Instantiate(batPrefab, new Vector3(this.transform.position.x + Random.Range(-5, 5), this.transform.position.y + Random.Range(-5, 5), this.transform.position.z), Quaternion.identity);
        }
    }

    private void ghostGenerator() 
    {
        for(int i = 0; i < quantityGhost; i++) {
            Instantiate(ghostPrefab, new Vector3(this.transform.position.x + Random.Range(-5, 5), this.transform.position.y + Random.Range(-5, 5), this.transform.position.z), Quaternion.identity);
        }
    }
}
