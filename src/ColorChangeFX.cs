/*
 * Hides its own game object when Finish is called; FXChange turns it on again.
 */
using UnityEngine;

public class ColorChangeFX : MonoBehaviour
{
    public void Finish()
    {
        gameObject.SetActive(false);
    }
}
