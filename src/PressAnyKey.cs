using UnityEngine;

/// <summary>
/// Loads scene 1 on any key or mouse press.
/// </summary>
public class PressAnyKey : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once, on the frame the press starts.
        if (Input.anyKeyDown)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
    }
}
