using UnityEngine;

/// <summary>
/// Slides the object left at moveSpeed units per second.
/// </summary>
public class BackgroundMove : MonoBehaviour
{
    public float moveSpeed = 0.01f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying by deltaTime keeps the speed independent of frame rate.
        transform.position += new Vector3(-moveSpeed * Time.deltaTime, 0, 0);
    }
}
