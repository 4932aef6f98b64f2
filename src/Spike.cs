/*
 * A spike that switches between solid and faded on each new touch in the lower left screen area.
 * It uses the same region and panel checks as PlayerMovement's visibility toggle. When solid, the
 * collider is on; when faded, it is off, so the player's Spike trigger cannot fire. Spikes marked
 * isNormal never switch.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    private SpriteRenderer sprite; 
    private Collider2D coll;
    bool isChange = true;
    public bool alphaEqualsOne = false;

    public bool isNormal = false;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        coll = GetComponent<Collider2D>();
        // Both branches make one flip of the inspector value: false starts the spike solid and
        // sets the flag true.
        if (alphaEqualsOne == true)
        {
            SetAlphaAndCollision(ref alphaEqualsOne);
        }
        else
        {
            SetAlphaAndCollision(ref alphaEqualsOne);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount > 0) {
            if(isNormal == false) {
                if (Input.GetTouch(0).position.x < Screen.width / 2)
                {
                    if(Input.GetTouch(0).position.y < Screen.height * 0.6f && isChange == true && GameManager.instance.isGoalShow == false && GameManager.instance.isPauseShow == false) {
                        SetAlphaAndCollision(ref alphaEqualsOne);
                        isChange = false;
                    }
                }
            }
            if(Input.GetTouch(0).phase == TouchPhase.Ended) {
                isChange = true;
            }
        }
    }

    /// <summary>
    /// The flag holds the state after the call: true means opaque and colliding, false means 0.4
    /// alpha with no collision.
    /// </summary>
    private void SetAlphaAndCollision(ref bool alphaEqualsOne){
        float alpha;
        bool isColl;
        if (alphaEqualsOne)
        {
            alpha = 0.4f;
            isColl = false;
            alphaEqualsOne = false;
        } else {
            alpha = 1.0f;
            isColl = true;
            alphaEqualsOne = true;
        }
        Color objcolor;
        objcolor.r = sprite.material.color.r;
        objcolor.g = sprite.material.color.g;
        objcolor.b = sprite.material.color.b;
        objcolor.a = alpha;
        sprite.material.SetColor("_Color", objcolor);
        coll.enabled = isColl;
    }

}
