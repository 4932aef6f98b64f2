/*
 * Launches an entering player upward. It keeps the player's horizontal speed, sets the vertical
 * speed to givenForce with air gravity, cancels any pending jump and plays the spring animation.
 */
using UnityEngine;

public class Spring : MonoBehaviour
{
    public float givenForce;

    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        if (collision.CompareTag("Player")){
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x, givenForce);
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
            // Clearing canJump stops a queued jump from overriding the launch in FixedUpdate.
            collision.gameObject.GetComponent<PlayerMovement>().canJump = false;
            anim.Play("SpringOn");
        }
    }
}
