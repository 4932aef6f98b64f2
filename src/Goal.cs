using UnityEngine;

/// <summary>
/// Slows the player at the goal and shows the level-complete panel unless this is taken to be the
/// last level.
/// </summary>
public class Goal : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerMovement>().speed = 0.1f;
            Debug.Log(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Debug.Log(UnityEngine.SceneManagement.SceneManager.sceneCount-1);
            // sceneCount counts the scenes that are loaded, not those in the build.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != UnityEngine.SceneManagement.SceneManager.sceneCount-1){
                UIManager.instance.LevelComplete.SetActive(true);
                // Setting isGoalShow blocks jump, swap and pause input from here on.
                GameManager.instance.isGoalShow = true;
            }
        }
    }
}
