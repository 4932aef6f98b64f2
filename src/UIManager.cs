/*
 * Runs the pause menu and its level-select and staff sub-panels as coroutines on this component,
 * using the isPauseShow and isLevelShow flags stored on GameManager. The first instance becomes
 * the static instance, and later ones destroy their game object. Opening plays a show animation,
 * then swaps in the menu sprite, shows the pause panel and freezes time. Closing restores time
 * first and deactivates the menu after its animation. The public button methods start these
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject PauseMenu;
    public GameObject PausePanel;
    public GameObject Btn_Resume;
    public GameObject LevelPanel;
    public GameObject LevelComplete;
    public GameObject StaffPanel;

    public void Awake()
    {
        if(instance == null)
        {
            instance = this;
            return;
        }
        Destroy(this.gameObject);
    }
    void Start()
    {
        PauseMenu.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator OpenPauseMenu()
    {
        // Set before the wait so that repeated calls from GameManager's Update do not stack up.
        GameManager.instance.isPauseShow = true;
        PauseMenu.SetActive(true);
        PauseMenu.GetComponent<Animator>().enabled = true;
        PauseMenu.GetComponent<Animator>().Play("PauseShow", 0, 0);
        // Realtime waits run their full length whatever Time.timeScale is.
        yield return new WaitForSecondsRealtime(0.21f);
        // Closed again during the show animation: the close has already restored time.
        if (GameManager.instance.isPauseShow == false) yield break;
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Space");
        PausePanel.SetActive(true);
        LevelPanel.SetActive(false);
        StaffPanel.SetActive(false);
        Time.timeScale = 0;
    }
    public IEnumerator ClosePauseMenu()
    {
        Time.timeScale = 1;
        GameManager.instance.isPauseShow = false;
        GameManager.instance.isLevelShow = false;
        PauseMenu.GetComponent<Animator>().Play("PauseClose", 0, 0);
        yield return new WaitForSecondsRealtime(0.21f);
        // Deactivated after the close animation so that it can play out, unless the menu was opened
        // again meanwhile.
        if (GameManager.instance.isPauseShow == false)
            PauseMenu.SetActive(false);
    }

    public IEnumerator OpenLevelMenu()
    {
        PausePanel.SetActive(false);
        // isLevelShow makes Escape in GameManager close the whole menu while a sub-panel shows.
        GameManager.instance.isLevelShow = true;
        // A loading sprite shows for 0.1 real seconds before the sub-panel appears.
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Loading");
        yield return new WaitForSecondsRealtime(0.1f);
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Space");
        LevelPanel.SetActive(true);
    }

    public IEnumerator OpenStaffMenu()
    {
        PausePanel.SetActive(false);
        GameManager.instance.isLevelShow = true;
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Loading");
        yield return new WaitForSecondsRealtime(0.1f);
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_StaffName");
        StaffPanel.SetActive(true);
    }

    /// <summary>
    /// Returns straight to the pause panel with no animation or wait.
    /// </summary>
    public void CloseStaffMenu()
    {
        StaffPanel.SetActive(false);
        GameManager.instance.isLevelShow = false;
        PauseMenu.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UI/Menu_Space");
        PausePanel.SetActive(true);
    }

    public void Resume()
    {
        StartCoroutine(ClosePauseMenu());
    }

    public void PauseBtn()
    {
        // Uses the same guard as the Escape key in GameManager, so the button cannot open the menu
        // over a finished game or the goal panel.
        if (GameManager.instance.isPauseShow == false && GameManager.instance.gameOver == false && GameManager.instance.isGoalShow == false)
        {
            StartCoroutine(OpenPauseMenu());
        }
    }

    public void StaffBtn()
    {
        StartCoroutine(OpenStaffMenu());
    }

    public void ChooseLevel()
    {
        StartCoroutine(OpenLevelMenu());
    }
}
