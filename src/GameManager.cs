/*
 * Holds the game's shared UI flags, places the players at a spawn point, and loads scenes by build
 * index. The first instance becomes the static instance, and later ones are destroyed. Each frame
 * it copies the first player's death-animation flag into gameOver. When the game is over it
 * disables the resume button and opens the pause menu; Escape toggles the pause menu otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject[] Player;
    public Transform zero;
    public bool isPauseShow;
    public bool isLevelShow;
    public bool isGoalShow;
    public bool gameOver;
    public void Awake()
    {
        if(instance == null)
            instance = this;
        else {
           Destroy(this.gameObject);
        }
        isPauseShow = false;
        isLevelShow = false;
        SpawnPlayer();
        // Restores normal time when the scene loads, since the pause menu sets timeScale to 0.
        Time.timeScale = 1.0f;
    }
    
    private void Start() {
        
    }
    
    void Update()
    {
        gameOver = Player[0].GetComponent<PlayerMovement>().isAnimDone;
        Debug.Log(gameOver);
        if(gameOver)
            UIManager.instance.Btn_Resume.GetComponent<UnityEngine.UI.Button>().enabled = false;
        else UIManager.instance.Btn_Resume.GetComponent<UnityEngine.UI.Button>().enabled = true;
        // OpenPauseMenu sets isPauseShow at once, so this opens the menu on one frame only.
        if(isPauseShow == false && gameOver == true && isGoalShow == false) {
            StartCoroutine(UIManager.instance.OpenPauseMenu());
        }

        if (Input.GetKeyDown(KeyCode.Escape) && gameOver == false && isGoalShow == false)
        {
            Debug.Log("Click");
            if (isPauseShow == false && isLevelShow == false)
            {
                StartCoroutine(UIManager.instance.OpenPauseMenu());
            }

            else if (isPauseShow == true || isLevelShow == true)
            {
                StartCoroutine(UIManager.instance.ClosePauseMenu());
                isLevelShow = false;
            }
            
        }
    }

    public void SpawnPlayer()
    {
        // All players share one spot: with zero at (10, 0, 0), each goes to (10.5, 2.5, 0).
        for (int i = 0; i < Player.Length; i++)
        {
           Player[i].transform.position = zero.transform.position + new Vector3(0.5f, 2.5f, 0); 
        }
    }

    public void NewGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Level1()
    {
        SceneManager.LoadScene(1);
    }
    public void Level2()
    {
        SceneManager.LoadScene(2);
    }
    public void Level3()
    {
        SceneManager.LoadScene(3);
    }
    public void Level4()
    {
        SceneManager.LoadScene(4);
    }
    public void Level5()
    {
        SceneManager.LoadScene(5);
    }
    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public IEnumerator MainMenu()
    {
        // WaitForSeconds counts scaled time, so this wait passes only while timeScale is above
        // zero.
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(0);
    }
}
