/*
 * Keeps its animator off until an object tagged Player enters the trigger, then turns it on and
 * plays the itemMove animation.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour
{
    public Transform item;
    public Transform pointA;
    public Transform pointB;
    public Transform Player;

    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision){
        Debug.Log(collision.gameObject.name);
        if (collision.CompareTag("Player"))
        {
            anim.enabled = true;
            anim.Play("itemMove");
        }
    }
}
