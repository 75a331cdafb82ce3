/*
 * Drives a 2D player. Update reads input, ground state and shooting, and FixedUpdate turns the
 * stored horizontal input times speed into Rigidbody velocity. Touching an Enemy collider or an
 * EnemyMatable trigger knocks the player back, flattens the collider, freezes input and removes a
 * life on the HUD. Below five deaths, Respawn runs two seconds later at the last checkpoint. At
 * five deaths, the next ground or enemy contact plays a second death animation and DisablePlayer
 * loads another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class PlayerMovement : MonoBehaviour
{
    public float coordenadaX;
    public float coordenadaY;
    public ParticleSystem ps;
    public HUD hud;

    /// <summary>
    /// Downward velocity cap used by the clamp in Update.
    /// </summary>
    private float maxFallSpeed = -5f;
    private float speed = 1f;
    private float JumpForce = 150f;
    /// <summary>
    /// Collider size taken in Start so that Respawn can undo the flattened size set on death.
    /// </summary>
    private Vector2 colliderInicial;
    /// <summary>
    /// Cleared on death, so Update stops reading the axis and horizontal keeps the 0 written at
    /// death.
    /// </summary>
    private bool canMove = true;
    public float pushForceX = 50;
    public float pushForceY = 2;
    private BoxCollider2D boxCollider;
    /// <summary>
    /// Laser spawn offsets: 0.08 units ahead of the player and 0.02 units below.
    /// </summary>
    private float laserOffset = 0.08f;
    private float VectorBajo=0.02f;


    private Rigidbody2D rb;
    private Animator Anim;
    private bool isGrounded;
    private float horizontal;
    private bool isDead;

    /// <summary>
    /// Deaths since Start or the last DisablePlayer; one less than this value is the HUD life index
    /// that gets disabled.
    /// </summary>
    private int contadorMuertes;
    /// <summary>
    /// Starts at the spawn point and is replaced by each Checkpoint trigger entered.
    /// </summary>
    private Vector3 respawnPosition;
    /// <summary>
    /// Limits the landing handling to one contact per death; Respawn clears it.
    /// </summary>
    private bool hasBounced;
    [SerializeField] private AudioClip colectar1;
    [SerializeField] private AudioClip colectar2;
    [SerializeField] private float shootCooldown = 1f;
    private float lastShootTime = 0f;
    private bool isRespawning;

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Anim = GetComponent<Animator>();
        contadorMuertes = 0;
        respawnPosition = transform.position;
        boxCollider=GetComponent<BoxCollider2D>();
        colliderInicial = boxCollider.size;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(3);
        }
        //condicion para desactivar el personage del juego y luego que se active el nivel 3
        if (contadorMuertes == 5)
        {
            Invoke("DisablePlayer", 5f);
        }
        

        if (canMove)
        {
            horizontal = Input.GetAxisRaw("Horizontal");
        }

        if (horizontal < 0f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (horizontal > 0f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        Anim.SetBool("running 0", horizontal != 0.0f);
        // Uses isGrounded from the previous frame, because the raycast below only updates it
        // afterwards.
        Anim.SetBool("salto", !isGrounded);
        Debug.DrawRay(transform.position, Vector3.down, Color.red);
        // Any collider hit by a 0.1-unit downward ray from the pivot counts as ground, since no
        // layer mask is given.
        if (Physics2D.Raycast(transform.position, Vector3.down, 0.1f))
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }

        if (canMove&&isGrounded && Input.GetKeyDown(KeyCode.W))
        {
            Jump();
        }

        // Below y = -0.6, the player is snapped back to y = -0.25 and z is reset to 0.
        if(transform.position.y<-0.6f)
        {
            transform.position=new Vector3(transform.position.x, -0.25f, 0);
        }

        // Shift raises speed from 1 to 1.6, so FixedUpdate turns an axis of -1 into -1.6 units per
        // second.
        if(Input.GetKey(KeyCode.LeftShift))
        {
            speed=1.6f;
            ps.Play();

        }
        else
        {
            speed=1;
            
        }
        // A fall of -7 becomes -5, and x is kept.
        if(rb.velocity.y<maxFallSpeed)
        {
            rb.velocity=new Vector2(rb.velocity.x,maxFallSpeed);
        }
        
        if(Input.GetKeyDown(KeyCode.P))
        {
            transform.position=new Vector3(coordenadaX,coordenadaY,0);
        }

        // Rate limit: with the 1 s cooldown, a shot at t = 3.2 blocks E until t = 4.2.
        if (Input.GetKeyDown(KeyCode.E) && Time.time >= lastShootTime + shootCooldown)
        {
            ControladorAudio.instance.EjecutarSonido(colectar2);
            // The laser comes from the shared pool; this branch overwrites its position and
            // rotation on every shot.
            GameObject laser = LasserPool.instance.RequestLaser();
            // Facing is read from the scale set above, where the 0.1 threshold separates 1 from
            // -1.
            if (transform.localScale.x >= 0.1f)
            {
                // Posicionar el láser a la derecha del jugador
                laser.transform.position = transform.position + Vector3.right * laserOffset;
                laser.transform.position = laser.transform.position + Vector3.down * VectorBajo;
                laser.transform.rotation = Quaternion.Euler(0f, 0f, 0f); // Disparar hacia la derecha
            }
            else
            {
                // Posicionar el láser a la izquierda del jugador
                laser.transform.position = transform.position + Vector3.left * laserOffset;
                laser.transform.position = laser.transform.position + Vector3.down * VectorBajo;
                laser.transform.rotation = Quaternion.Euler(0f, 180f, 0f); // Disparar hacia la izquierda
            }

            lastShootTime = Time.time; // Actualizar el tiempo del último disparo
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        

        // Counts a death only while alive, so repeated contacts during the knockback add nothing.
        if (collision.gameObject.CompareTag("Enemy") && !isRespawning && !isDead)
        {
            Vector2 pushDirection;
            // Pushes the player away from the enemy's side, for example (50, 2) when the enemy is
            // on the left.
            if (transform.position.x < collision.transform.position.x)
            {
                pushDirection = new Vector2(-pushForceX, pushForceY);
            }
            else
            {
                pushDirection = new Vector2(pushForceX, pushForceY);
            }

            rb.AddForce(pushDirection, ForceMode2D.Impulse);

            Anim.SetBool("Die", true);
            // Respawn restores colliderInicial.
            boxCollider.size = new Vector2(0.19f, 0.013f);
            
            canMove = false;
            isDead = true;
            horizontal = 0;
            contadorMuertes ++;
            // The index is zero-based, so the third death disables life 2.
            hud.DesactivarVida(contadorMuertes - 1);



            // The fifth death schedules no respawn and is finished by the landing branch below.
            if(contadorMuertes<5)
            {
                rb.AddForce(Vector2.zero, ForceMode2D.Impulse);
                Invoke("Respawn", 2f); // Llama a la función Respawn después de 2 segundos
            }
        }
        
        // Runs on the first ground or enemy contact after a death, which includes the enemy
        // collision that just set isDead.
        if((collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Enemy")) && isDead && !hasBounced)
        {
            if(contadorMuertes==5)
            {
                Anim.SetBool("Die2", true);
                Debug.Log("Die2");
                // Sets x to zero and lifts the vertical velocity by 1, so -2 becomes -1.
                rb.velocity = new Vector2(0f, rb.velocity.y+1f); // Rebotar hacia atrás
                hasBounced = true;
                Invoke("DisablePlayer", 2f);
            }else
            {
                hasBounced = true;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Same death handling as the collision path, but for triggers; the landing is still
        // handled in OnCollisionEnter2D.
        if (other.gameObject.CompareTag("EnemyMatable") && !isRespawning && !isDead)
        {
            Vector2 pushDirection;
            if (transform.position.x < other.transform.position.x)
            {
                pushDirection = new Vector2(-pushForceX, pushForceY);
            }
            else
            {
                pushDirection = new Vector2(pushForceX, pushForceY);
            }

            rb.AddForce(pushDirection, ForceMode2D.Impulse);

            Anim.SetBool("Die", true);
            boxCollider.size = new Vector2(0.19f, 0.014f);
            canMove = false;
            isDead = true;
            horizontal = 0;
            contadorMuertes ++;
            hud.DesactivarVida(contadorMuertes - 1);

            if(contadorMuertes<5)
            {
                rb.AddForce(Vector2.zero, ForceMode2D.Impulse);
                Invoke("Respawn", 2f); // Llama a la función Respawn después de 2 segundos
            }
        }

        // Door triggers load scenes by build index: Puerta1 loads 3 and PuertaFinal loads 4.
        if(other.gameObject.CompareTag("Puerta1"))
        {
            SceneManager.LoadScene(3);
        }
        if(other.gameObject.CompareTag("PuertaFinal"))
        {
            SceneManager.LoadScene(4);
        }

        if (other.gameObject.CompareTag("Checkpoint"))
        {
            // Only the position is stored, and each checkpoint entered overwrites the previous one
            // whatever its order.
            respawnPosition = other.transform.position;
        }

    }

    /// <summary>
    /// Reached through Invoke from Update or from the final landing; resets the count, hides the
    /// player and loads build index 2.
    /// </summary>
    void DisablePlayer()
    {
        contadorMuertes = 0;
        gameObject.SetActive(false); // Desactivar el personaje del juego
        SceneManager.LoadScene(2); // Cargar la escena del nivel 3
    }


    void FixedUpdate()
    {
        // Keeps the vertical velocity so that gravity, jumps and the fall clamp still act.
        rb.velocity = new Vector2(horizontal * speed, rb.velocity.y);
            
    }

    void Jump()
    {
        // Uses the default force mode, so 150 acts as a force over a physics step, not as an
        // instant velocity change.
        rb.AddForce(Vector2.up * JumpForce);
        ControladorAudio.instance.EjecutarSonido(colectar1);
    }

    /// <summary>
    /// Invoked two seconds after a non-final death; velocity is left as it is when the player is
    /// moved to respawnPosition.
    /// </summary>
    void Respawn()
    {
        Anim.SetBool("Die", false);
        isDead = false;
        canMove = true;
        hasBounced = false;
        boxCollider.size=colliderInicial;
        isRespawning = false;
        transform.position = respawnPosition;

    }
}
