/*
 * At the level end, stops the entering player and disables its movement and animation scripts,
 * then shows the Boy object and a message. On the next touch it clears the message and opens the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goal1 : MonoBehaviour
{
    public GameObject Boy;
    public Text tips;
    public GameObject Panel;
    private bool canTalk;
    private bool cancanTalk = true;

    void OnTriggerEnter2D(Collider2D collision){
        if (collision.CompareTag("Player")){
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            collision.gameObject.GetComponent<Animator>().Play("idle");
            collision.gameObject.GetComponent<PlayerMovement>().enabled = false;
            collision.gameObject.GetComponent<PlayerAnimation>().enabled = false;
            Boy.SetActive(true);
            tips.text = "感谢游玩~";
            canTalk = cancanTalk;
        }
    }

    private void Update() {
        if(Input.touchCount > 0 && canTalk == true) {
            tips.text = "";
            Panel.SetActive(true);
            // Cleared so that the panel opens only once.
            canTalk = false;
        }
    }
}
