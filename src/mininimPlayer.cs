/*
 * Drives the player. While the player is alive and unpaused, Update reads input for running,
 * facing, firing and jumping; Escape toggles pause at any time. FixedUpdate refreshes the ground
 * check that gates jumping. Damage flows through DamagePlayer, which starts a blink coroutine that
 * ends invulnerability, and triggers death and a delayed level reload when health runs low.
 * Trigger contacts collect pickups, kill on Void, and hurt on enemies and obstacles, with all
 * sounds played through the scene's GameController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class mininimPlayer : MonoBehaviour
{

    public int health; //variavel da vida
    bool isPause; //variavel de pausa do jogo

    [Header("Paineis e menu")]
    public GameObject PausePanel;
    public string scene;
    public bool invulnerable;
    private Rigidbody2D PlayerRb;
    /// <summary>
    /// Resolved by tag in Start, so trigger damage goes to whichever mininimPlayer is tagged
    /// Player.
    /// </summary>
    private mininimPlayer player;
    private SpriteRenderer sprite;
    GameController GameController; //variavel dos parametros de audios
    public float speed;
    public float JumpForce;
    public bool isLookLeft;
    Animator PlayerAnimator;
    public Transform groundCheck;
    bool isGrounded;
    bool isAttack;
    public Transform bulletSpawn;
    public GameObject bulletObject;
    public float fireRate;
    public float NextFire;
    public bool isAlive = true;

    // Start is called before the first frame update
    void Start()
    {
        // Restores normal time in case the scene was entered while paused.
        Time.timeScale = 1;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<mininimPlayer>();
        PlayerRb = GetComponent<Rigidbody2D>();
        PlayerAnimator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        this.GameController = FindObjectOfType(typeof(GameController)) as GameController;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isAlive == true && isPause == false)
        {

            float horizontal = Input.GetAxisRaw("Horizontal");

            if (horizontal > 0 && isLookLeft == true)
            {
                Flip();
            }
            if (horizontal < 0 && isLookLeft == false)
            {
                Flip();
            }
            if (Input.GetButton("Fire1"))
            {
                if (Time.time > NextFire)
                {
                    Fire();
                }
            }
            float y = PlayerRb.velocity.y;
            // Horizontal velocity is set directly, which keeps the vertical velocity from gravity
            // and jumps.
            PlayerRb.velocity = new Vector2(horizontal * speed, y);

            if (Input.GetButtonDown("Jump"))
            {
                if (isGrounded == true)
                {
                    PlayerRb.AddForce(new Vector2(0f, JumpForce));
                    this.GameController.playSFX(GameController.JumpFX, 1);
                }
            }
            // GetAxisRaw gives -1, 0 or 1, so h is the run direction.
            PlayerAnimator.SetInteger("h", (int)horizontal);
            PlayerAnimator.SetBool("isGrounded", isGrounded);
            PlayerAnimator.SetFloat("speedY", y);
        }

        // Checked outside the alive and pause guard so that Escape can also unpause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.GameController.playSFX(GameController.PauseFX, 2);
            PauseScreen();

        }

    }

    void PauseScreen()
    {
        if (isPause == true)
        {
            isPause = false;
            Time.timeScale = 1;
            PausePanel.SetActive(false);
        }
        else
        {
            isPause = true;
            // Scale 0 freezes physics and timed waits, while Update keeps running to catch the
            // unpause key.
            Time.timeScale = 0;
            PausePanel.SetActive(true);
        }
    }

    public void LoadScene(string name)
    {
        scene = name;
        Time.timeScale = 1; // the pause panel's button leaves while paused; the next scene needs time running
        SceneManager.LoadScene(scene); //troca de cena
    }

    void FixedUpdate()
    {
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.02f);
    }

    void Flip()
    {
        isLookLeft = !isLookLeft;
        float x = transform.localScale.x * -1;
        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }

    void Fire()
    {
        // With fireRate 0.25 at Time.time 10, the next shot is allowed after 10.25.
        NextFire = Time.time + fireRate;
        GameObject tiro = Instantiate(bulletObject, bulletSpawn.position, bulletSpawn.rotation);

        if (isLookLeft == true)
        {
            // Rotating the bullet 180° turns its local right to point left.
            tiro.transform.eulerAngles = new Vector3(0, 0, 180);

        }
    }

    IEnumerator Damage()
    {
        float i = 0;

        // i rises 0.1 per blink of 0.2 s, giving about ten blinks, or roughly two seconds of
        // invulnerability.
        while (i < 1)
        {
            sprite.enabled = false;
            yield return new WaitForSeconds(0.1f);
            sprite.enabled = true;
            yield return new WaitForSeconds(0.1f);
            i += 0.1f;
        }
        invulnerable = false;
    }

    public void DamagePlayer() //caso tenha dano
    {
        if (isAlive == true)
        {
            invulnerable = true;
            health -= 1;
            StartCoroutine(Damage());

            // Death comes at health below 2: starting at 4, the third hit leaves 1 and kills.
            if (health < 2)
            {
                isAlive = false;
                this.GameController.playSFX(GameController.MorteFX, 1);
                PlayerAnimator.SetTrigger("Death");
                // Invoke uses scaled time, so the reload comes 3 s after death unless the game is
                // paused.
                Invoke("ReloadLevel", 3);
            }
        }
    }

    void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnTriggerEnter2D(Collider2D Colisor)
    {
        if (Colisor.gameObject.tag == "Coletavel")
        {
            this.GameController.playSFX(GameController.LixoFX, 1);
            Destroy(Colisor.gameObject);

        }
        if (Colisor.gameObject.tag == "Void")
        {
            this.GameController.playSFX(GameController.MorteFX, 1);
            // Health 1 makes the following DamagePlayer drop it to 0 and trigger death.
            health = 1;
            player.DamagePlayer();
        }
        if (Colisor.gameObject.tag == "Enemy")
        {

            if (player.invulnerable == false)
            {
                this.GameController.playSFX(GameController.DanoFX, 1);
                player.DamagePlayer();
            }
            // Cleared so that a jump is refused until the next ground check.
            isGrounded = false;
        }
        if (Colisor.gameObject.tag == "Obstaculo")
        {
            if (player.invulnerable == false)
            {
                this.GameController.playSFX(GameController.DanoFX, 1);
                player.DamagePlayer();
            }

        }

    }
}
