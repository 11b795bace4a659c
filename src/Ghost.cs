/*
 * Sends a ghost across the screen from a randomly chosen side, playing its sound at a fifth of the
 * saved effects volume, and destroys it once it reaches the mirrored x on the far side.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    AudioSource spawnAudio;
    float volume;
    int flip;
    float speed = 3f;
    public Vector2 spawnPosition;
    private void Awake()
    {
        spawnAudio = gameObject.GetComponent<AudioSource>();
        // The integer overload excludes the upper bound, so flip is 0 or 1.
        flip = Random.Range(0,2);
        spawnPosition = new Vector2(21, 2f);
        // With flip 1 it starts at (21, 2) moving left; with flip 0 it starts at (-21, 2) moving
        // right.
        if (flip == 1)
        {
            transform.localScale = new Vector2(-8, 8);
            speed = -speed;
        }
        else
        {
            transform.localScale = new Vector2(8, 8);
            spawnPosition.x = -spawnPosition.x;
        }

        transform.position = spawnPosition;
        spawnAudio.volume = PlayerPrefs.GetFloat("volumeEffects") * 0.2f;
        spawnAudio.Play();
    }
    void Update()
    {
        // The volume is read again every frame, so a settings change takes effect mid-flight.
        spawnAudio.volume = PlayerPrefs.GetFloat("volumeEffects") * 0.2f;
        transform.Translate(speed * Time.deltaTime, 0, 0);

        if(flip == 1)
        {
            // For flip 1, x + 21 <= 0 means the ghost has reached x -21.
            if(transform.position.x + spawnPosition.x <= 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // For flip 0 spawnPosition.x is -21, so the ghost is removed at x 21 or beyond.
            if (transform.position.x + spawnPosition.x >= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
