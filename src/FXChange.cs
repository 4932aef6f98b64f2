/*
 * Plays a colour-change effect at the player's position on each new touch in the lower 60 percent
 * of the left screen half. It alternates between the blue and red effect objects, starting with
 * blue. Touches are ignored while the player is dead or while the goal or pause panel shows, and
 * isChange holds off repeats until the touch ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FXChange : MonoBehaviour
{
    public float speed = 10f;
    bool isChange = true;
    public GameObject charaIn;
    public GameObject charaOut;
    bool isInner;

    public GameObject turnBlueFX;
    public GameObject turnRedFX;

    void Start()
    {
        isInner = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount > 0) {
            if (Input.GetTouch(0).position.x < Screen.width / 2)
            {
                if(Input.GetTouch(0).position.y < Screen.height * 0.6f && isChange == true && charaIn.GetComponent<PlayerMovement>().isDead == false && GameManager.instance.isGoalShow == false && GameManager.instance.isPauseShow == false) {
                    if (isInner)
                    {
                        SetFX(turnBlueFX, new Vector3(0, 0, 0));
                    } else {
                        SetFX(turnRedFX, new Vector3(0, 0, 0));
                    }
                    
                    isInner = !isInner;
                    isChange = false;
                }
            }

            if(Input.GetTouch(0).phase == TouchPhase.Ended) {
                isChange = true;
            }
        }
    }

    /// <summary>
    /// The offset is added to the player position; both calls pass zero.
    /// </summary>
    void SetFX(GameObject fx, Vector3 offset){
        fx.SetActive(true);
        fx.transform.position = charaIn.transform.position + offset;
    }
}
