/*
 * Drives the player. Horizontal axis, Space and LeftShift give walking, single and double jumps,
 * and timed dashes. Damage goes first to a protection shield and then to Vida, followed by
 * invincibility, and health is shown as a life bar with a lagging white bar. Update switches on
 * state: with canUseAction it runs movement (unless attacking) and the invincibility countdown,
 * with dano it plays knockback, and otherwise it waits for the player to land alive before giving
 * control back. Collision between physics layers 3 and 9 is turned off during dashes, after
 * knockback and on death, and on again when a dash or invincibility ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MovimentController : MonoBehaviour
{
    [Header ("Components")]
    [SerializeField] private Animator animator;
    public SpriteRenderer spriteRenderer;
    public Rigidbody2D rigidbody2d;
    public Transform detectorChao;
    public LayerMask layerChao;
    public TelaController telaController;

    [Header ("Audio")]
    private float volume;
    public AudioSource audioS;
    public AudioClip deathSound;
    public AudioClip runingSound;
    public AudioClip jumpSound;
    public AudioClip dashSound;
    public AudioClip upgradeSound;
    public AudioClip takeDamage1Sound;
    public AudioClip takeDamage2Sound;
    public AudioClip takeDamage3Sound;

    [Header ("LifeBar")]
    public Image whiteLifeBar;
    public Image lifeBar;
    public TMP_Text hpText;

    [Header ("Protection")]
    public GameObject protectionBarObject;
    public Image protectionBar;
    public TMP_Text protectionText;
    
    [Header ("Booleans")]
    public bool doubleJump;
    public bool isFly;
    public bool canUseAction;
    public bool seeRight;
    public bool attacking;

    [Header ("Statistics")]
    public TMP_Text nome;
    private string nomeText;
    public float totalLife;
    private float razaoLife;

    private float raioDeteccao = 0.05f; 
    public float Vida = 200f; 

    public float forcaAtaque = 10f; 

    public float velocidadeMovimento = 12f; 

    public float forcaPulo = 7f; 
    
    [Header ("Dash")]
    public float dashSpeed;
    private float startDashTime = 0.3f;
    private float dashTime;
    private int direction;
    private bool isDashing;

    [Header ("Knockback")]
    public float knockbackForce;
    public float knockbackTime;
    public float knockbackTimeTwo;
    public float knockbackCounter;
    public bool knockFromRight;

    public bool dano;

    [Header ("Invincible")]
    public bool invincible;
    public float invincibleTime;
    private float invincibleTimer;

    [Header ("Efeitos")]
    public float multPontos;
    public float protection;

    public static MovimentController instance;

    private void Awake() {
        instance = this;
        audioS = gameObject.GetComponent<AudioSource>();

        // nomeText is still unset here, so without a saved nickname the label shows "Player".
        if (PlayerPrefs.HasKey("nickname")) {
            nomeText = PlayerPrefs.GetString("nickname");
        } else {
            if (string.IsNullOrEmpty(nomeText)) {
                nomeText = "Player";
            }
        }
        nome.text = nomeText;
    }

    void Start()
    {   
        doubleJump = false;
        isDashing = false;
        dashTime = startDashTime;
        dano = false;
        canUseAction = true;
        attacking = false;
        invincible = false;
        invincibleTimer = invincibleTime;
        // The starting Vida becomes the maximum used for the bar ratio and the hp text.
        totalLife = Vida;
        Physics2D.IgnoreLayerCollision(3, 9, false);
        multPontos = 1f;
        protection = 0f;
    }

    void Update()
    {
        // GetFloat returns 0 when the key is missing, so effects stay silent until SoundController
        // has saved a volume.
        audioS.volume = PlayerPrefs.GetFloat("volumeEffects");

        hpText.text = Vida.ToString("0") + "/" + totalLife.ToString("0");
        protectionText.text = protection.ToString("0");

        if (protection > 0f) {
            protectionBarObject.SetActive(true);
        } else {
            protectionBarObject.SetActive(false);
        }

        SetLife();

        if (canUseAction) {
            if (!attacking) {
                Walk();
                Jump();
                Dash();
            }

            // The countdown only advances in this branch, so invincibility time pauses during
            // knockback and during the airborne recovery after it.
            if (invincible) {
                invincibleTimer -= Time.deltaTime;
                if (invincibleTimer <= 0) {
                    Physics2D.IgnoreLayerCollision(3, 9, false);                
                    invincible = false;
                    invincibleTimer = invincibleTime;
                }
            }

        }
        else if (dano) {
            // For the first knockbackTimeTwo seconds the body is launched diagonally up and away
            // from the hit side. After that it is pushed sideways by translation until
            // knockbackCounter runs out.
            if (knockFromRight) {
                if (knockbackTimeTwo >= 0f) {
                    rigidbody2d.velocity = new Vector2(-knockbackForce, knockbackForce);
                } else {
                    transform.Translate(Vector2.left * knockbackForce * Time.deltaTime);
                }
            }

            if (!knockFromRight)
            {
                if (knockbackTimeTwo >= 0f) {
                    rigidbody2d.velocity = new Vector2(knockbackForce, knockbackForce);
                } else {
                    transform.Translate(Vector2.right * knockbackForce * Time.deltaTime);
                }
            }

            knockbackCounter -= Time.deltaTime;
            knockbackTimeTwo -= Time.deltaTime;
            if (knockbackCounter <= 0f) {
                dano = false;
                // Only knockbackTimeTwo is restored for the next hit; knockbackCounter is left at
                // or below zero.
                knockbackTimeTwo = 0.1f;
            }
        }
        else {
            // In recovery, collisions with layer 9 stay off, and control returns only once the
            // player is grounded with Vida above 0, which keeps a dead player frozen.
            Physics2D.IgnoreLayerCollision(3, 9, true);
            Collider2D colider2d = Physics2D.OverlapCircle(detectorChao.position, raioDeteccao, layerChao);
            if (colider2d) {
                isFly = false;
            } else {
                isFly = true;
            }

            if (!isFly && Vida > 0f) {
                canUseAction = true;
            }
        }

        if (Mathf.Abs(rigidbody2d.velocity.x) > 0) {
            animator.SetBool("running", true);
        }else {
            animator.SetBool("running", false);
        }

        if (rigidbody2d.velocity.y > 0) {
            if (!dano) {
                animator.SetBool("jumping", true);
            }
            else{
                animator.SetBool("jumping", false);
            }
        }
        else {
            animator.SetBool("jumping", false);
        }

        if (doubleJump) {
            // The animator flag is the opposite of the field: it is true after the air jump is
            // spent and before any has been granted.
            animator.SetBool("doubleJump", false);
        }else {
            animator.SetBool("doubleJump", true);
        } 

        if (isFly) {
            animator.SetBool("isFly", true);
        }else {
            animator.SetBool("isFly", false);
        }

        if (isDashing) {
            animator.SetBool("dash", true);
        }else {
            animator.SetBool("dash", false);
        }

        if (dano) {
            animator.SetBool("takeDamage", true);
        } else {
            animator.SetBool("takeDamage", false);
        }
        
    }
    
    private void Walk() {
        float velocidadeHorizontal = Input.GetAxis("Horizontal");
        Vector2 vetor = rigidbody2d.velocity;
        vetor.x = velocidadeHorizontal * velocidadeMovimento;
        rigidbody2d.velocity = vetor;

        // Zero input keeps the last facing. The ±7 x scale flips the sprite, and seeRight feeds
        // the attack and dash directions.
        if (vetor.x > 0) {
            transform.localScale = new Vector3(7f, 7f, 0f);
            seeRight = true;
        } else if (vetor.x < 0) {
            transform.localScale = new Vector3(-7f, 7f, 0f);
            seeRight = false;
        }
    }

    private void OnDrawGizmos() {
        Gizmos.DrawWireSphere(detectorChao.position, raioDeteccao);
    }

    private void Jump() {
        // Grounding is a 0.05-radius overlap circle at detectorChao against layerChao.
        Collider2D colider2d = Physics2D.OverlapCircle(detectorChao.position, raioDeteccao, layerChao);

        if (colider2d) {
            isFly = false;
        } else {
            isFly = true;
        }

        // DoublePulo
        if (Input.GetKeyDown(KeyCode.Space)) {
            // A grounded press grants one air jump and an airborne press uses it up, so at most
            // two jumps happen between landings.
            if (colider2d != null) {
                doubleJump = true;
                JumpForce();
            }else if (doubleJump) {
                doubleJump = false;
                JumpForce();
            }
        }
    }

    public void JumpForce() {
        // Vertical speed is zeroed before the impulse, so a double jump made while falling still
        // rises with the full forcaPulo.
        Vector2 vetor = rigidbody2d.velocity;
        vetor.y = 0;
        rigidbody2d.velocity = vetor;

        Vector2 direcao = new Vector2(0, forcaPulo);
        rigidbody2d.AddForce(direcao, ForceMode2D.Impulse);
    }

    public void Dash() {
        // direction is 0 when idle, 1 for a left dash and 2 for a right one, chosen from seeRight
        // on the LeftShift press. Velocity is only applied from the next call.
        if (direction == 0) {
            if (Input.GetKeyDown(KeyCode.LeftShift)) {
                if (!seeRight) {
                    direction = 1;
                } else if (seeRight) {
                    direction = 2;
                }
            }
        }
        else {
            // Dash runs after Walk in Update, so its velocity replaces the walking speed. It lasts
            // startDashTime (0.3 s) of calls, then the body stops dead and collisions are turned
            // back on.
            if (dashTime <= 0) {
                direction = 0;
                dashTime = startDashTime;
                rigidbody2d.velocity = Vector2.zero;
                isDashing = false;
                Physics2D.IgnoreLayerCollision(3, 9, false);
            } else {
                dashTime -= Time.deltaTime;

                if (direction == 1) {
                    rigidbody2d.velocity = Vector2.left * dashSpeed;
                    isDashing = true;
                    Physics2D.IgnoreLayerCollision(3, 9, true);
                } else if (direction == 2) {
                    rigidbody2d.velocity = Vector2.right * dashSpeed;
                    isDashing = true;
                    Physics2D.IgnoreLayerCollision(3, 9, true);
                }
            }
        }
    }

    public void SetLife() {

        Vector3 newScale = lifeBar.rectTransform.localScale;
        // Example: Vida 150 of totalLife 200 sets the red bar to 0.75 of its width.
        newScale.x = Vida / totalLife; 
        lifeBar.rectTransform.localScale = newScale;

        StartCoroutine(DecreasingWhitebar(newScale));
    }

    /// <summary>
    /// After 0.5 s the white bar shrinks by 0.25 per second until it reaches the target, then snaps
    /// to it. Going from 1.0 to 0.75 takes one second.
    /// </summary>
    private IEnumerator DecreasingWhitebar(Vector3 newScale) {

        yield return new WaitForSeconds(0.5f);

        Vector3 whiteBarScale = whiteLifeBar.transform.localScale;
        while (whiteLifeBar.transform.localScale.x > newScale.x) {
            whiteBarScale.x -= Time.deltaTime * 0.25f;
            whiteLifeBar.transform.localScale = whiteBarScale;
            yield return null; 
        }

        whiteLifeBar.transform.localScale = newScale;
    }

    public void TakeDamage(float dano)
    {
        // Hits during invincibility are ignored entirely.
        if (!invincible) {
            invincible = true;

            // A positive shield absorbs the whole hit. For example, protection 5 against 20 damage
            // leaves protection at 0 and Vida unchanged.
            if (protection <= 0f) {
                this.Vida -= dano;
            } else {
                protection -= dano;
                if (protection <= 0) {
                    protection = 0f;
                }
            }

            // Vida is clamped to 0. Death skips the flash, but invincible stays set.
            if (this.Vida <= 0) {
                Vida = 0;
                playerDeath();
            } else {
                StartCoroutine(InvincibleEffect());
            }
        }

    }

    /// <summary>
    /// Zeroes velocity and gravity and freezes the body so it stays in place. canUseAction false
    /// keeps it out of the movement branch.
    /// </summary>
    public void playerDeath() 
    {
        animator.SetBool("death", true);
        animator.SetTrigger("died");
        canUseAction = false;
        rigidbody2d.velocity = Vector2.zero;
        rigidbody2d.gravityScale = 0f;
        rigidbody2d.constraints = RigidbodyConstraints2D.FreezeAll;
        Physics2D.IgnoreLayerCollision(3, 9, true);
    }

    /// <summary>
    /// Shows a red tint, then alternates translucent and opaque, over eight 0.25 s steps (2 s in
    /// all), and ends fully opaque.
    /// </summary>
    public IEnumerator InvincibleEffect() {

        spriteRenderer.color = new Color(1.0f, 0.5f, 0.5f, 1.0f);
        yield return new WaitForSeconds(0.25f);    
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
        yield return new WaitForSeconds(0.25f); 

        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        yield return new WaitForSeconds(0.25f);    
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
        yield return new WaitForSeconds(0.25f); 

        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
        yield return new WaitForSeconds(0.25f);    
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        yield return new WaitForSeconds(0.25f); 

        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
        yield return new WaitForSeconds(0.25f);    
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        yield return new WaitForSeconds(0.25f);

        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
