using UnityEngine;

/// <summary>
/// Slows the player at the goal and shows the level-complete panel unless this is the last level of
/// the build.
/// </summary>
public class Goal : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerMovement>().speed = 0.1f;
            Debug.Log(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Debug.Log(UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings-1);
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings-1){
                UIManager.instance.LevelComplete.SetActive(true);
                // Setting isGoalShow blocks jump, swap and pause input from here on.
                GameManager.instance.isGoalShow = true;
            }
        }
    }
}
