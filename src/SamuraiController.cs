/*
 * Drives a samurai enemy. Each frame it checks a tall box ahead for the player and a small circle
 * for ground. With the player out of range it resets its attack charge and runs toward the player
 * while grounded. In range it stops and charges for 1.5 seconds, fading in a red alert, then
 * strikes a circle around areaAttack and plays one of two attack animations. Damage grows with the
 * wave number, and while takeDamage is set it does nothing.
 */
using UnityEngine;

public class SamuraiController : MonoBehaviour
{
    [Header("Componetes")]
    [SerializeField] private Animator animator;
    public SpriteRenderer spriteRender;
    public Rigidbody2D rigidbody2d;
    /// <summary>
    /// Hits reach the player through this Dano's Knockback, which applies the damage and knockback.
    /// </summary>
    public Dano dano;
    [Header("Detectores")]
    public LayerMask groundLayer;
    public Transform groundCheck;
    public LayerMask playerLayer;
    public Transform playerCheck;
    public Transform areaAttack;

    [Header("Moviment")]
    public float speed = 3;
    public float NowPoint;
    public float playerPosition;
    private float attackTimer;
    [Header("Attack")]
    public float damage = 20;
    /// <summary>
    /// Seconds of charge before each strike.
    /// </summary>
    private float attackTime = 1.5f;
    [Header("Boleans")]
    public bool groundDetector;
    public bool playerDetector;
    public bool takeDamage;
    public GameObject attackAlert;
    private GameObject player;
    private GameObject wave;
    /// <summary>
    /// Static reference set in every Awake, so it holds the last samurai to wake.
    /// </summary>
    public static SamuraiController instance;

    void Awake()
    {
        instance = this;
        player = GameObject.Find("Player");
        wave = GameObject.Find("WaveSpawner");
       
    }

    void Start()
    {
        takeDamage = false;  
        // A full charge is needed before the first strike.
        attackTimer = attackTime; 
        // Each wave adds one point, e.g. 20 in wave 4 becomes 24.
        damage += wave.GetComponent<WaveSpawner>().currWave;
    }

    void Update()
    {
        NowPoint = this.transform.position.x;
        playerPosition = player.transform.position.x;
       // The box is 3 wide and 10 tall, centred on playerCheck with no rotation.
       playerDetector = Physics2D.OverlapBox(playerCheck.position,new Vector2(3,10), 0f, playerLayer);
       groundDetector = Physics2D.OverlapCircle(groundCheck.position, 0.015f, groundLayer);


        
        if(takeDamage == false)
        { 
            
            if(playerDetector)
            {
                attackTimer -= Time.deltaTime;
                animator.SetBool("run",false);
                if(attackTimer > 0)
                {
                    // Alpha grows with charge time, e.g. 1.0 s charged (timer 0.5) gives 0.05.
                    attackAlert.GetComponent<SpriteRenderer>().color = new Color(255,0,0,(attackTime-attackTimer)*0.05f);
                }
                if(attackTimer <= 0)
                {
                    Attack();
                    // Staying in range restarts the charge, so strikes repeat every 1.5 seconds.
                    attackTimer = attackTime; 
                }
            }
            else
            {
                attackAlert.GetComponent<SpriteRenderer>().color = new Color(255,0,0,0);
                // Leaving range discards any partial charge and hides the alert.
                attackTimer = attackTime;
                MovimentoDefault(playerPosition);
            }
        }
    }

     void OnDrawGizmos()
     {
        Gizmos.DrawWireSphere(groundCheck.position,0.015f);
        // These gizmos draw the same sizes used by the overlap checks.
        Gizmos.DrawWireCube(playerCheck.position,new Vector3(3,10,1));
        Gizmos.DrawWireSphere(areaAttack.position,2.0f);

     }

    public void MovimentoDefault(float playerPositionX)
    {
        // In the air it keeps its current velocity.
        if (groundDetector)
        {
            if(playerPositionX > NowPoint)
            {   
                // The sign of the x scale mirrors the sprite to face the player.
                transform.localScale = new Vector3(5,5,0);
                Moviment(speed);
            }
            else
            {   
                transform.localScale = new Vector3(-5,5,0);
                Moviment(-speed);

            }
        }

    }

    public void Moviment(float speed)
    {
         animator.SetBool("run",true);
         // Only x is replaced, so vertical velocity and gravity still apply.
         Vector2 vel = rigidbody2d.velocity;
         vel.x = speed;
         rigidbody2d.velocity = vel;

    }

    public void Attack()
    {
        // Only one collider on playerLayer within radius 2 is returned.
        Collider2D playerHit = Physics2D.OverlapCircle(areaAttack.position, 2.0f, playerLayer);

        // If the player has left the circle but is still in the detection box, there is no hit or
        // animation, yet the charge still resets.
        if(playerHit != null && playerHit.gameObject.CompareTag("Player"))
        {
            MovimentController playerMoviment = playerHit.GetComponent<MovimentController>();
            if(playerMoviment != null)
            {
                // The integer range is 1 to 10, so rolls 1 to 6 pick the first animation (60%) and
                // 7 to 10 the second; damage is the same either way.
                int attackRoll = Random.Range(1, 11);
                if(attackRoll <= 6)
                {
                    // Needed because Dano.Knockback does not check invincibility.
                    if(playerMoviment.invincible == false)
                    {
                        dano.Knockback(damage);
                    }
                    
                    animator.SetTrigger("attackOne");
                    
                }
                if(attackRoll > 6)
                {
                    if(playerMoviment.invincible == false)
                    {
                        dano.Knockback(damage);
                    }
                    animator.SetTrigger("attackTwo");
                    
                }
            } 
        }
    }
}
