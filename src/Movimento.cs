/*
 * Moves an enemy in hops toward the player. Every frame Update reads its own and the player's x
 * and, unless takeDamage is set, calls MovimentoDefault. That method counts a 3-second timer down
 * only while grounded, and at zero it faces the player and hops with an upward and a sideways
 * impulse.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Movimento : MonoBehaviour
{
    [Header("Componetes")]
    [SerializeField] private Animator animator;
    public SpriteRenderer spriteRender;
    public Rigidbody2D rigidbody2d;
    
    [Header("Detectores")]
    public LayerMask groundLayer;
    public Transform groundCheck;
    
    public float speed = 3;
    [Header("Moviment")]
    public bool pule;
    public float jump = 5;
    /// <summary>
    /// Seconds between hops.
    /// </summary>
    private float timeSlimeMoviment = 3;
    /// <summary>
    /// Starting at 0 lets the enemy hop on its first frame.
    /// </summary>
    private float timerSlimeMoviment = 0;
    public float NowPoint;
    public float playerPosition;
    
    [Header("Boleans")]
    public bool groundDetector;
    public bool takeDamage;
    private GameObject player;
    /// <summary>
    /// Static reference set in every Awake, so it holds the last enemy to wake.
    /// </summary>
    public static Movimento instance;

    void Awake()
    {
        instance = this;
        player = GameObject.Find("Player");
    }

    void Start()
    {
        takeDamage = false;   
    }

    void Update()
    {
        NowPoint = this.transform.position.x;
        playerPosition = player.transform.position.x;
       
       // Atributos.Hurting sets takeDamage, which freezes hopping until it is cleared.
       if(takeDamage == false)
       {
           MovimentoDefault(playerPosition);
       }
        
    }

     void OnDrawGizmos()
     {
        // Editor-only marker at the ground check point.
        Gizmos.DrawWireSphere(groundCheck.position,0.015f);
     }

    public void MovimentoDefault(float playerPositionX)
    {
        // Grounded means any collider on groundLayer lies on the line between groundCheck and the
        // object's own position.
        groundDetector = Physics2D.Linecast(groundCheck.position,transform.position,groundLayer);

        if(groundDetector)
        {
            // Time in the air is not counted, so the 3 seconds run only on the ground.
            timerSlimeMoviment -= Time.deltaTime;
        }

        if(timerSlimeMoviment <= 0)
        {
            // E.g. the player at x 4 and the enemy at x 1 give flipX true and a sideways impulse
            // of +3.
            if(playerPositionX > NowPoint)
            {
                spriteRender.flipX = true;
                slimeMoviment(speed);
            }
            else
            {
                spriteRender.flipX = false;
                slimeMoviment(-speed);
            }
        }
    }

    public void slimeMoviment(float speedSlime)
    {
        Jump();
        Vector2 move = new Vector2(speedSlime, 0);
        rigidbody2d.AddForce(move, ForceMode2D.Impulse);
        // Resetting the timer allows one hop per 3 grounded seconds.
        timerSlimeMoviment = timeSlimeMoviment;
    }

    public void Jump()
    {
        // The upward impulse uses jump, 5 by default, and is added in the same frame as the
        // sideways one.
        Vector2 move = new Vector2(0f ,jump);
        rigidbody2d.AddForce(move, ForceMode2D.Impulse);
    }
}
