/*
 * Drives the player. It runs forward at a fixed speed, jumps on a touch in the lower right of the
 * screen, and toggles its own visibility on a touch in the lower left. It dies below a set height
 * or on touching a Spike. Update checks for death, reads input and sets flags; FixedUpdate then
 * checks ground, sets velocity and applies a pending jump. Each touch acts once, since isJumped
 * and isChange re-arm only when it ends. GameManager reads isAnimDone, which AnimDone sets, to end
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rb;
    Animator anim;
    SpriteRenderer sprite; 
    public bool alphaEqualsOne = false;

    public float speed = 10;

    public float jumpForce = 15f;

    [Header("Player State")]
    public bool isDead = false;
    float deathHeight;

    [Header("Ground Check")]
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask groundLayer;
    
    [Header("States Check")]
    public bool isGround;
    public bool isJump;
    public bool canJump;
    private bool isChange = true;
    private bool isJumped = true;
    public bool isAnimDone = false;
    [Header("States Check")]
    public GameObject dust;

    

    void Start()
    {
        deathHeight = -5;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        isAnimDone = false;
        // Flips the inspector value once: with alphaEqualsOne false, the sprite shows fully opaque
        // and the flag is left true.
        SetAlpha(ref alphaEqualsOne);
    }

    void Update()
    {
        // Falling to y -5 or below counts as death.
        if (gameObject.transform.position.y <= deathHeight)
        {
            isDead = true;
        }

        anim.SetBool("dead", isDead);
        // A dead player takes no more input, and FixedUpdate also holds it still.
        if (isDead == true) {
            return;
        }

        CheckInput();
    }

    void FixedUpdate()
    {
        if (isDead == true)
        {
            rb.velocity = Vector2.zero;
            return;
        }
        PhysicsCheck();
        Movement();
        Jump();
    }

    void CheckInput()
    {
        if(Input.touchCount > 0) {
            // Screen.width / 2 is integer division, so a touch exactly on the midline takes
            // neither branch.
            if (Input.GetTouch(0).position.x > Screen.width / 2)
            {
                // Only the lower 60 percent counts: on a 1000-pixel-high screen, that is touches
                // below y 600.
                if (Input.GetTouch(0).position.y < Screen.height * 0.6f && isGround == true && GameManager.instance.isGoalShow == false && GameManager.instance.isPauseShow == false && isJumped)
                {
                    canJump = true;
                    isJumped = false;
                }
            }
            if (Input.GetTouch(0).position.x < Screen.width / 2)
            {
                if (Input.GetTouch(0).position.y < Screen.height * 0.6f && GameManager.instance.isGoalShow == false && GameManager.instance.isPauseShow == false && isChange == true)
                {
                    SetAlpha(ref alphaEqualsOne);
                    isChange = false;
                }
            }

            if(Input.GetTouch(0).phase == TouchPhase.Ended) {
                isChange = true;
                isJumped = true;
            }
        }
            
    }

    /// <summary>
    /// Toggles only the sprite alpha between 0 and 1.
    /// </summary>
    void SetAlpha(ref bool alphaEqualsOne){
        float alpha;

        if (alphaEqualsOne)
        {
            alpha = 0.0f;
            alphaEqualsOne = false;
        } else {
            alpha = 1.0f;
            alphaEqualsOne = true;
        }
        Color objcolor;
        objcolor.r = sprite.material.color.r;
        objcolor.g = sprite.material.color.g;
        objcolor.b = sprite.material.color.b;
        objcolor.a = alpha;
        sprite.material.SetColor("_Color", objcolor);
    }

    public void SetDustFX(){
        dust.SetActive(true);
        dust.transform.position = transform.position + new Vector3(-0.1f, -0.2f, 0);
    }

    void Movement()
    {
        // Only x is overwritten, so gravity and jumps still set the vertical speed.
        rb.velocity = new Vector2(speed, rb.velocity.y);
    }

    void Jump()
    {
        if(canJump)
        {
            isJump = true;
            // A jump switches to the heavier air gravity at once; PhysicsCheck sets it back to 1
            // on the ground.
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            rb.gravityScale = 4f;
            canJump = false;
        }
    }
    /// <summary>
    /// Lets a UI control request a jump through the same canJump flag, without the touch-region
    /// checks.
    /// </summary>
    public void ButtonJump(){
        if (isGround == true)
        {
            canJump = true;
        }
    }
    void PhysicsCheck()
    {
        isGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, groundLayer);
        if (isGround)
        {
            rb.gravityScale = 1f;
            isJump = false;
        }
        else
        {
            rb.gravityScale = 4f;
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(groundCheck.position, checkRadius);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Spike"))
        {
            Debug.Log("Dead");
            isDead = true;
            speed = 0f;
        }
    }

    public void AnimDone(){
        isAnimDone = true;
    }
}
