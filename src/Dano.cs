/*
 * Deals damage to the player either on contact or through a Knockback call. Both paths start the
 * player's knockback counter, record which side the hit came from, apply damage and cancel double
 * jump, actions and attacking. Update then keeps canUseAction false while dano is set, and once
 * the counter is zero or less it clears dano and resets the two knockback times to 0.2 and 0.1.
 */
using UnityEngine;

public class Dano : MonoBehaviour
{
  private GameObject player;
  private MovimentController playerMoviment;
  private void OnCollisionEnter2D(Collision2D collision)
{
    // Contact does nothing while the player is invincible.
    if(collision.gameObject.tag == "Player" && !playerMoviment.invincible)
    {
        playerMoviment.knockbackCounter = playerMoviment.knockbackTime;
        // An equal x counts as a hit from the right, e.g. the player at x 2 and this object at x 5
        // gives knockFromRight true.
        if(collision.transform.position.x <= transform.position.x)
        {
            playerMoviment.knockFromRight = true;
        }
        
        if(collision.transform.position.x > transform.position.x)
        {
            playerMoviment.knockFromRight = false;
        }
        
        // Contact always deals a fixed 20, while Knockback takes its amount from the caller.
        playerMoviment.TakeDamage(20);  
        playerMoviment.dano = true;
        
        playerMoviment.doubleJump = false;
        playerMoviment.canUseAction = false;
        playerMoviment.attacking = false;
        
    }
}

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerMoviment = player.GetComponent<MovimentController>();
    }

    void Update()
    {
        if(playerMoviment.dano)
        {
            playerMoviment.canUseAction = false;

            if(playerMoviment.knockbackCounter <= 0)
            {
                playerMoviment.dano = false;
                playerMoviment.knockbackTime = 0.2f;
                playerMoviment.knockbackTimeTwo = 0.1f;               
            }
        }
    }

    /// <summary>
    /// Unlike the contact path, this performs no invincibility check, so SamuraiController checks
    /// invincible before calling it.
    /// </summary>
    public void Knockback(float damage)
    {
        playerMoviment.knockbackCounter = playerMoviment.knockbackTime;
        if(playerMoviment.transform.position.x <= gameObject.transform.position.x)
        {
            playerMoviment.knockFromRight = true;
        }
        
        if(playerMoviment.transform.position.x > gameObject.transform.position.x)
        {
            playerMoviment.knockFromRight = false;
        }
        playerMoviment.TakeDamage(damage);  
        playerMoviment.dano = true;
        
        playerMoviment.doubleJump = false;
        playerMoviment.canUseAction = false;
        playerMoviment.attacking = false;
    }
}
