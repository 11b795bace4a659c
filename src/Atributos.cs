/*
 * Holds an enemy's health and attack stats and resolves hits against it. Awake looks up the wave
 * spawner, score object and player, and Start then raises maxLife by wave number, so Awake must
 * run first. Each recebeDano call lowers vida and either ends in Morte, which removes the enemy
 * from the spawner's list, awards points and destroys it, or in a red flash with optional lift and
 * knockback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Atributos : MonoBehaviour
{
    [Header("Componetes")]
    [SerializeField] private Animator animator;
    public SpriteRenderer sprite;
    public Rigidbody2D rigidbody2d;
    
    [Header("Atributos")]
    public float vida;
    public float maxLife;
    public float ataque;
    
    [Header("Boleans")]
    public bool playerSeeRight;
    /// <summary>
    /// Static reference set in every Awake, so with several enemies it holds the last one to wake.
    /// </summary>
    public static Atributos instance;
    public static MovimentController player;
    private GameObject Wave;
    private GameObject score;


    void Awake()
    {
        instance = this;
        Wave = GameObject.Find("WaveSpawner");
        score = GameObject.Find("Score");
        player = GameObject.Find("Player").GetComponent<MovimentController>();
    }

    void Start()
    {
        // Each wave adds two health points, e.g. a base maxLife of 10 in wave 3 becomes 16.
        maxLife = maxLife + Wave.GetComponent<WaveSpawner>().currWave*2;
        vida = maxLife;
    }

    void Update()
    {
    }


    /// <summary>
    /// Damage is applied before the death check, so any hit that brings vida to zero or below
    /// kills, and no lift or knockback follows.
    /// </summary>
    public void recebeDano(Atributos inimigo, float dano, bool ifUp, bool ifKnockback, bool seeRight)
    {
        vida -= dano;

        if(vida <= 0)
        {
            Morte();
        }
        else
        {
            StartCoroutine(Hurt());
            if(ifUp)
            {
                // The lift goes to the rigidbody of the passed inimigo, not to this object, so
                // inimigo must be non-null whenever ifUp is true.
                Up(inimigo.rigidbody2d);
            }

            if(ifKnockback)
            {
                playerSeeRight = seeRight;
                Knockback(playerSeeRight);
            }
            
        }
    }

    public void Up(Rigidbody2D rb)
    {
        Vector2 move = new Vector2(0f, 2f);
        rb.AddForce(move, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Toggles the takeDamage flag that Movimento checks to pause its hopping; a null target is
    /// ignored.
    /// </summary>
    public void Hurting(Movimento inimigo, bool state)
    {
        if(inimigo != null)
        {
            if(state)
            {
                inimigo.takeDamage = true;
            }
            else
            {
                inimigo.takeDamage = false;
            }
        }
    }


    public void Morte()
    {
        if(Wave != null)
            {
                Wave.GetComponent<WaveSpawner>().spawnedEnemies.Remove(this.gameObject);
            }
        if(score != null)
        {
            // Points are maxLife times the player's multiplier, truncated, e.g. maxLife 16 and
            // multiplier 1.5 give 24 points.
            score.GetComponent<Score>().Point((int)(maxLife*player.multPontos));
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Pushes this enemy 3 impulse units sideways, to the right when seeRight is true and to the
    /// left otherwise.
    /// </summary>
    public void Knockback(bool seeRight)
    {
        if(seeRight)
        {
            Vector2 move = new Vector2(3f, 0f);
            rigidbody2d.AddForce(move, ForceMode2D.Impulse);
        }
        else
        {
            Vector2 move = new Vector2(-3f, 0f);
            rigidbody2d.AddForce(move, ForceMode2D.Impulse);
        }
    }

    public IEnumerator Hurt()
    {
        sprite.color = new Color(255,0,0,255);
        yield return new WaitForSeconds(0.1f);
        // Remaining health fades the sprite, e.g. vida 5 of maxLife 10 gives alpha 0.5^0.7, about
        // 0.62.
        sprite.color = new Color(255,255,255,Mathf.Pow(vida/maxLife,0.7f));     
    }
}
