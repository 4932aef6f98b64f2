/*
 * A tilemap that switches between solid and faded on each new touch in the lower 60 percent of the
 * left screen half, while no goal or pause panel shows. Solid means full alpha with the tilemap
 * collider on; faded means 0.5 alpha with it off. isChange holds off repeats until the touch ends,
 * and tilemaps marked isNormal never switch. Start applies one switch to the serialized value, so
 * false starts solid and leaves the flag true.
 */
using UnityEngine;

public class Switchs : MonoBehaviour
{
    private UnityEngine.Tilemaps.TilemapRenderer _renderer;
    private UnityEngine.Tilemaps.TilemapCollider2D _coll;
    bool isChange = true;
    [SerializeField]
    private bool alphaEqualsOne = false;

    [SerializeField]
    private bool isNormal = false;

    // Start is called before the first frame update
    void Start()
    {
        _renderer = GetComponent<UnityEngine.Tilemaps.TilemapRenderer>();
        _coll = GetComponent<UnityEngine.Tilemaps.TilemapCollider2D>();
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
    /// Reads the current material colour so that only alpha changes; the ref parameter is the field
    /// itself, so the flip persists.
    /// </summary>
    private void SetAlphaAndCollision(ref bool alphaEqualsOne){
        float alpha;
        bool isColl;
        if (alphaEqualsOne)
        {
            alpha = 0.5f;
            isColl = false;
            alphaEqualsOne = false;
        } else {
            alpha = 1.0f;
            isColl = true;
            alphaEqualsOne = true;
        }
        Color objcolor;
        objcolor.r = _renderer.material.color.r;
        objcolor.g = _renderer.material.color.g;
        objcolor.b = _renderer.material.color.b;
        objcolor.a = alpha;
        _renderer.material.SetColor("_Color", objcolor);
        _coll.enabled = isColl;
    }
}
