/*
 * Deals the player's melee damage and gates attack input. Each frame it copies the attack strength
 * from MovimentController and latches a Fire1 press into inputReceived, closing canReceiveInput
 * until InputManager opens it again. Atacar hits colliders on layerAtaque inside a 1.5-radius
 * circle around areaAtaque. A collider is hit only if it is tagged "Inimigos" and has an Atributos
 * component, which receives the strength, the knockback and up flags, and the player's facing. The
 * static instance refers to the most recently awakened copy.
 */
using UnityEngine;

public class AttackController: MonoBehaviour
{
    [Header ("Componetes")]
    [SerializeField] private Animator animator;
    public MovimentController playerController;

    public AudioClip attackSound;
    public AudioSource audioS;

    [Header ("Attack")]  
    private float raioAtaque = 1.5f;
    private float forca = 10f;  

    [Header ("Detectores")]  
    public Transform areaAtaque;
    public LayerMask layerAtaque;

    
    public bool canReceiveInput;
    public bool inputReceived;

    public static AttackController instance;

    private void Awake() {
        instance = this;
        audioS = gameObject.GetComponent<AudioSource>();
    }

    void Start()
    {   
        animator = GetComponent<Animator>();
        canReceiveInput = true;
    }

    void Update()
    {
        // Overwritten every frame, so the 10f initializer only holds until the first Update, and
        // strength changes have to go through playerController.forcaAtaque.
        forca = playerController.forcaAtaque;
        Combos();
    }

    private void OnDrawGizmos() {
        Gizmos.DrawWireSphere(areaAtaque.position, raioAtaque);

    }

    public void Atacar(bool ifKnockback, bool ifUp) {

        Collider2D [] inimigos = Physics2D.OverlapCircleAll(areaAtaque.position, raioAtaque, layerAtaque);

        if (inimigos != null) {
            foreach (Collider2D objetoLocalizado in inimigos) 
            {
                if (objetoLocalizado.gameObject.CompareTag("Inimigos")) 
                {
                    Atributos script = objetoLocalizado.GetComponent<Atributos>();
                    if (script != null)
                    {
                        // The target's own Atributos is passed as the first argument, and seeRight
                        // tells it which side the hit came from.
                        script.recebeDano(script, forca, ifUp, ifKnockback, playerController.seeRight);
                    }
                }
            }
        }
    }

    public void Combos()
    {
        // A press while canReceiveInput is false is dropped, not queued, and a frame without a
        // press simply returns.
        if (Input.GetButtonDown("Fire1")) {
            if (canReceiveInput == true) {
                inputReceived = true;
                canReceiveInput = false;
            }
        }
        else {
            return;
        }
    }

    /// <summary>
    /// Only sets canReceiveInput back to true; inputReceived is left as it is.
    /// </summary>
    public void InputManager()
    {
        if (!canReceiveInput) {
            canReceiveInput = true;
        }
    }
}
