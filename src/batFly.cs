/*
 * Flies a background bat across the screen at 5 units per second from a random side and height,
 * with a random grey tint, and destroys it once it reaches the mirrored x on the far side.
 */
using UnityEngine;

public class batFly : MonoBehaviour
{
    public SpriteRenderer sprite;
    public Vector2 spawnPosition;
    int flip;
    float speed = 5f;
    private void Awake()
    {
        flip = Random.Range(0,2);
        // Start x is between 21 and 25 and height between 4 and 10.
        spawnPosition = new Vector2(Random.Range(21f, 25f), Random.Range(4f, 10f));
        if (flip == 1)
        {
            transform.localScale = new Vector2(3, 3);
            speed = -speed;
        }
        else
        {
            transform.localScale = new Vector2(-3, 3);
            // For flip 0 the bat starts on the left, e.g. at x -23, moves right and is removed at
            // x 23 or beyond.
            spawnPosition.x = -spawnPosition.x;
        }

        // The random value darkens the colour channels only, so the sprite stays fully opaque.
        float alpha = Random.Range(0.5f, 1f);
        sprite.color = new Color(alpha, alpha, alpha, 1);
        transform.position = spawnPosition;
    }
    void Update()
    {
        transform.Translate(speed * Time.deltaTime, 0, 0);

        if(flip == 1)
        {
            // For flip 1, x + start x <= 0 means it has reached the mirror of its start.
            if(transform.position.x + spawnPosition.x <= 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (transform.position.x + spawnPosition.x >= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
