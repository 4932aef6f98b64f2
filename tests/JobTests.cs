/*
 * Drives the whole game through Host the way a player would: string commands such as key, wait N,
 * tap left or right (top marks an upper tap), esc and click of a named button go through Host.Do,
 * and Hold feeds raw touches through Host.Frame. Each test starts on the title scene and plays its
 * way to the case it checks. It then asserts on what the scripts set: velocities, material alphas,
 * animator states read by Host.State, panel visibility, Time.timeScale and the active scene index.
 * Helpers only chain commands, so their waits are frame counts the assertions rely on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job of shared/JOBS.md, played from the title through the start's scenes with
/// typed commands, then the rules those jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Host.Start runs before every test, and each
    /// one begins on the title scene (index 0), as the title test checks.
    /// </summary>
    public JobTests() => Host.Start();

    /// <summary>
    /// Commands run strictly in order, each seeing the state the last one left, so the waits decide
    /// which frame an assertion sees.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    /// <summary>
    /// Index 0 is the player shown at start; the swap test shows that a left tap hides it and shows
    /// index 1.
    /// </summary>
    static GameObject Player(int i) => GameManager.instance.Player[i];
    static Rigidbody2D Body => Player(0).GetComponent<Rigidbody2D>();
    /// <summary>
    /// Used as visibility: 1 shown, 0 hidden, 0.4 a faded spike.
    /// </summary>
    static float Alpha(GameObject c) => c.GetComponent<SpriteRenderer>().material.color.a;
    /// <summary>
    /// 0 is the title and 1 to 5 the levels, as Btn_Level3 and Btn_Level5 lead to 3 and 5.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Runs frames until the first player has run to x.</summary>
    static void RunTo(float x)
    {
        // Capped at 5000 frames so a dead or stopped player can't hang the test; it never asserts,
        // so callers check where the player ended.
        for (int i = 0; i < 5000 && Player(0).transform.position.x < x; i++) Host.Do("wait 1");
    }

    /// <summary>Starts the first level and waits out the tutorial hint.</summary>
    static void StartLevel() => Play("key", "wait 150");

    [Fact]
    public void Title_AnyKeyLoadsTheFirstLevel()
    {
        Play("wait 5");
        Assert.Equal(0, Scene);
        Play("key");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Music_PlaysTheIntroOnceThenLoopsAndOneCopyLasts()
    {
        AudioSource music = Object.FindObjectOfType<BGMManager>().GetComponent<AudioSource>();
        Play("wait 1", "key");
        Assert.True(music.isPlaying);
        Assert.Equal("Intro", music.clip.name);
        Play("wait 180");
        Assert.Equal("Loop", music.clip.name);
        Assert.True(music.loop);
        // Reloading the title, where the manager first appeared, must add no copy: Assert.Single
        // fails on none or two, and Assert.Same proves the survivor is the original.
        SceneManager.LoadScene(0);
        Play("wait 1");
        Assert.Same(music.GetComponent<BGMManager>(), Assert.Single(Object.FindObjectsOfType<BGMManager>()));
    }

    [Fact]
    public void RunAndJump_RunsAtSpeedAndJumpsOnARightTapOrTheJumpButton()
    {
        StartLevel();
        // The run speed of 10 is also handed to the animator's speed float.
        Assert.Equal(10, Body.velocity.x);
        Assert.Equal(10, Player(0).GetComponent<Animator>().GetFloat("speed"));
        Play("tap right");
        Assert.True(Body.velocity.y > 10);
        Assert.Equal(4, Body.gravityScale);
        Assert.Equal("jump", Host.State(Player(0)));
        GameObject dust = Player(0).GetComponent<PlayerMovement>().dust;
        Assert.True(dust.activeSelf);
        Assert.Equal(Player(0).transform.position.x - 0.1f, dust.transform.position.x, 0.2f);
        // The 60 frames keep the button's jump apart from the tap's, so the second check measures
        // Btn_Jump.
        Play("wait 60", "click Btn_Jump");
        Assert.True(Body.velocity.y > 10);
    }

    [Fact]
    public void Swap_TogglesPlayersSpikesAndPlatformsAndShowsTheEffects()
    {
        StartLevel();
        Spike spike = Object.FindObjectOfType<Spike>();
        Switchs platform = Object.FindObjectOfType<Switchs>();
        Assert.Equal(0.4f, Alpha(spike.gameObject));
        // One left tap flips everything at once: players swap, the spike turns solid, and the
        // platform fades to 0.5 with its collider off.
        Play("tap left");
        Assert.Equal(0, Alpha(Player(0)));
        Assert.Equal(1, Alpha(Player(1)));
        Assert.Equal(1, Alpha(spike.gameObject));
        Assert.True(spike.GetComponent<Collider2D>().enabled);
        Assert.Equal(0.5f, platform.GetComponent<TilemapRenderer>().material.color.a);
        Assert.False(platform.GetComponent<TilemapCollider2D>().enabled);
        FXChange fx = Object.FindObjectOfType<FXChange>();
        Assert.True(fx.turnBlueFX.activeSelf);
        // The blue effect appears on the player, within half a unit, and is gone 30 frames later.
        Assert.Equal(Player(0).transform.position.x, fx.turnBlueFX.transform.position.x, 0.5f);
        Play("wait 30");
        Assert.False(fx.turnBlueFX.activeSelf);
        Play("tap left");
        Assert.True(fx.turnRedFX.activeSelf);
        Assert.Equal(1, Alpha(Player(0)));
        Assert.Equal(0.4f, Alpha(spike.gameObject));
        Assert.False(spike.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Death_ASolidSpikeKillsAndThePauseMenuOpensWithoutResume()
    {
        StartLevel();
        // The swap makes spikes solid, so running on to x 41 meets one; 5 more frames let the hit
        // register.
        Play("tap left");
        RunTo(41);
        Play("wait 5");
        PlayerMovement player = Player(0).GetComponent<PlayerMovement>();
        Assert.True(player.isDead);
        Assert.Equal(0, player.speed);
        Assert.Equal(0, Body.velocity.x);
        Assert.True(Player(0).GetComponent<Animator>().GetBool("dead"));
        Play("tap left");
        Assert.Equal(0, Alpha(Player(0)));
        Play("wait 75");
        Assert.True(UIManager.instance.PausePanel.activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        // Resume is switched off after death, so clicking it leaves the menu open.
        Play("click Btn_Resume", "wait 20");
        Assert.True(UIManager.instance.PauseMenu.activeSelf);
        Assert.False(UIManager.instance.Btn_Resume.GetComponent<Button>().enabled);
    }

    [Fact]
    public void Death_FallingIntoAGapKills()
    {
        StartLevel();
        Play("tap left");
        // The jump at 38.5 comes before the solid spike near 41 that kills in the test above, so
        // the later death, with y at or below -5, comes from falling.
        RunTo(38.5f);
        Play("tap right");
        Assert.False(Player(0).GetComponent<PlayerMovement>().isDead);
        RunTo(50);
        Play("wait 60");
        Assert.True(Player(0).GetComponent<PlayerMovement>().isDead);
        Assert.True(Player(0).transform.position.y <= -5);
    }

    [Fact]
    public void PauseMenu_OpensClosesAndLeadsToLevelsStaffRestartAndQuit()
    {
        StartLevel();
        UIManager ui = UIManager.instance;
        Image menu = ui.PauseMenu.GetComponent<Image>();
        // Esc starts the PauseShow animation while time still runs; the panel and the stop of time
        // come 13 frames later.
        Play("esc");
        Assert.Equal("PauseShow", Host.State(ui.PauseMenu));
        Assert.Equal(1, Time.timeScale);
        Play("wait 13");
        Assert.Equal("Menu_Space", menu.overrideSprite.name);
        Assert.True(ui.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Resume restores time at once; the closing animation needs 13 more frames to hide the
        // menu.
        Play("click Btn_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("PauseClose", Host.State(ui.PauseMenu));
        Play("wait 13");
        Assert.False(ui.PauseMenu.activeSelf);
        // A second esc 6 frames into opening closes the menu again, with time running.
        Play("esc", "wait 6", "esc", "wait 13");
        Assert.False(ui.PauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play("click Btn_Pause", "wait 13", "click Btn_Resume", "wait 6", "click Btn_Pause", "wait 13");
        Assert.True(ui.PauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Play("click Btn_ChooseLevel");
        Assert.Equal("Menu_Loading", menu.overrideSprite.name);
        Play("wait 6");
        Assert.True(ui.LevelPanel.activeSelf);
        Assert.False(ui.PausePanel.activeSelf);
        // Esc from the level panel closes the whole menu, not just the level panel.
        Play("esc", "wait 13");
        Assert.False(ui.PauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Play("esc", "wait 13", "click Btn_Staff", "wait 6");
        Assert.Equal("Menu_StaffName", menu.overrideSprite.name);
        Assert.True(ui.StaffPanel.activeSelf);
        Play("click Btn_CloseStaff");
        Assert.True(ui.PausePanel.activeSelf);
        Assert.False(ui.StaffPanel.activeSelf);

        GameManager before = GameManager.instance;
        // A new GameManager shows that scene 1 was rebuilt rather than kept.
        Play("click Btn_Restart");
        Assert.Equal(1, Scene);
        Assert.NotSame(before, GameManager.instance);
        Play("esc", "wait 13", "click Btn_ChooseLevel", "wait 6", "click Btn_Level3");
        Assert.Equal(3, Scene);
        Play("esc", "wait 13", "click Btn_Quit");
        Assert.True(Host.ended);
    }

    [Fact]
    public void Goal_SlowsThePlayerShowsTheCompletePanelAndBlocksInput()
    {
        StartLevel();
        // The goal stands at x 355 (370 - 15 in the map test), so stopping at 354 and 2 more
        // frames reach it.
        RunTo(354);
        Play("wait 2");
        Assert.Equal(0.1f, Player(0).GetComponent<PlayerMovement>().speed);
        Assert.True(UIManager.instance.LevelComplete.activeSelf);
        // After the goal, taps, esc and the pause button are ignored: no swap, no jump, no menu.
        Play("tap left", "tap right", "esc", "click Btn_Pause", "wait 15");
        Assert.Equal(1, Alpha(Player(0)));
        Assert.Equal(0, Body.velocity.y);
        Assert.False(UIManager.instance.PauseMenu.activeSelf);
        Play("click Btn_Next");
        Assert.Equal(2, Scene);
    }

    /// <summary>Starts level 5 through the pause menu's level list.</summary>
    static void StartLastLevel() => Play("key", "esc", "wait 13", "click Btn_ChooseLevel", "wait 6", "click Btn_Level5", "wait 150");

    /// <summary>Runs level 5 to its final goal.</summary>
    static DialogSystem ReachFinalGoal()
    {
        StartLastLevel();
        RunTo(354);
        Play("wait 2");
        return Object.FindObjectOfType<Goal1>().Panel.GetComponent<DialogSystem>();
    }

    [Fact]
    public void FinalGoal_StopsThePlayerThenTapsRunTheDialogueBackToTheTitle()
    {
        DialogSystem dialog = ReachFinalGoal();
        Goal1 goal = Object.FindObjectOfType<Goal1>();
        Assert.Equal(0, Body.velocity.x);
        Assert.Equal("idle", Host.State(Player(0)));
        Assert.False(Player(0).GetComponent<PlayerMovement>().enabled);
        Assert.False(Player(0).GetComponent<PlayerAnimation>().enabled);
        Assert.True(goal.Boy.activeSelf);
        Assert.Equal("感谢游玩~", goal.tips.text);
        Play("tap right");
        Assert.Equal("", goal.tips.text);
        Assert.True(goal.Panel.activeSelf);
        Assert.Equal("<color=#54ff9f>Brother</color>", dialog.Name.text);
        Play("wait 10");
        Assert.Equal("Rikki, you made it to the end.", dialog.textLabel.text);
        // A tap starts the next line, which appears gradually: after 6 frames only "We " shows.
        Play("tap right", "wait 6");
        Assert.Equal("We ", dialog.textLabel.text);
        // A tap while a line is still typing completes it, so 4 frames are enough for the whole
        // sentence.
        Play("tap right", "wait 4");
        Assert.Equal("We ran the whole way together.", dialog.textLabel.text);
        Play("tap right", "wait 120");
        Hold(600);
        Assert.Equal("<color=#FE1CA8>Rik</color><color=#00bfff>ki</color>", dialog.Name.text);
        Assert.Equal("Thank you for playing!", dialog.textLabel.text);
        // The first tap's end lifts the held touch.
        Play("tap right", "tap right", "wait 50");
        // After the last line the level stays loaded for 50 frames, and within 10 more the title
        // is back.
        Assert.Equal(5, Scene);
        Play("wait 10");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void Spring_LaunchesThePlayerUpAndPlaysItsAnimation()
    {
        StartLevel();
        RunTo(73);
        Spring spring = Object.FindObjectOfType<Spring>();
        // The spring's animation may start a few frames after x 73, so its state is polled for up
        // to 10 frames.
        for (int i = 0; i < 10 && Host.State(spring.gameObject) != "SpringOn"; i++) Play("wait 1");
        Assert.Equal("SpringOn", Host.State(spring.gameObject));
        Assert.Equal(20, Body.velocity.y);
        Assert.Equal(10, Body.velocity.x);
        Assert.Equal(4, Body.gravityScale);
        Play("wait 20");
        Assert.True(Player(0).transform.position.y > 3);
    }

    [Fact]
    public void TutorialHint_ShowsTheTextAndImageAndFreezesTheGameForItsTime()
    {
        Play("key", "wait 40");
        ShowText hint = Object.FindObjectOfType<ShowText>();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Tap right to jump\nTap left to swap", hint.txt_Tutorial.text);
        Assert.True(hint.image.activeSelf);
        // Time is still frozen 100 frames after the key but runs by 140, which is why StartLevel
        // waits 150.
        Play("wait 60");
        Assert.Equal(0, Time.timeScale);
        Play("wait 40");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("", hint.txt_Tutorial.text);
        Assert.False(hint.image.activeSelf);
    }

    [Fact]
    public void ItemMove_TurnsOnItsAnimatorWhenAPlayerEnters()
    {
        Play("key", "wait 2");
        ItemMove item = Object.FindObjectOfType<ItemMove>();
        Assert.False(item.GetComponent<Animator>().enabled);
        StartLevel();
        Assert.True(item.GetComponent<Animator>().enabled);
        Assert.Equal("itemMove", Host.State(item.gameObject));
    }

    [Fact]
    public void Map_LaysFiveRoomsWithLinksAndOnlyTheLastGoal()
    {
        Play("key", "wait 1");
        Assert.Equal(5, Object.FindObjectsOfType<Switchs>().Length);
        Goal goal = Assert.Single(Object.FindObjectsOfType<Goal>());
        Assert.Equal(370 - 15, goal.transform.position.x);
    }

    [Fact]
    public void FinalGoal_ATapBeforeTheGoalOpensNothing()
    {
        StartLastLevel();
        Play("tap right", "wait 60");
        Goal1 goal = Object.FindObjectOfType<Goal1>();
        Assert.False(goal.Panel.activeSelf);
        Assert.False(goal.Boy.activeSelf);
    }

    [Fact]
    public void Camera_FollowsXSmoothlyKeepsItsHeightThroughAJumpAndShakes()
    {
        StartLevel();
        Transform camera = Object.FindObjectOfType<CameraFollow>().transform;
        float height = camera.position.y;
        Play("tap right", "wait 20");
        Assert.True(Player(0).transform.position.y > 2);
        // The camera keeps its height within 0.01 while the player rises above 2, and trails 0.5
        // to 3 units behind in x.
        Assert.Equal(height, camera.position.y, 0.01f);
        Assert.InRange(Player(0).transform.position.x - camera.position.x, 0.5f, 3);

        // Following is turned off so the shake's offsets are measured alone.
        camera.GetComponent<CameraFollow>().enabled = false;
        Vector3 start = camera.position;
        CameraShaker shaker = camera.GetComponent<CameraShaker>();
        // StartCoroutine runs the shake up to its first yield at once, so the camera has already
        // moved.
        shaker.StartCoroutine(shaker.Shake());
        Assert.NotEqual(start.x, camera.position.x);
        Assert.InRange(camera.position.x, start.x - 0.3f, start.x + 0.3f);
        Play("wait 20");
        Vector3 end = camera.position;
        Play("wait 5");
        Assert.Equal(end.x, camera.position.x);
        Assert.Equal(end.y, camera.position.y);
    }

    [Fact]
    public void Background_SlidesLeftAtItsSpeed()
    {
        StartLevel();
        Transform background = Object.FindObjectOfType<BackgroundMove>().transform;
        float x = background.position.x;
        Play("wait 60");
        Assert.Equal(x - 0.5f, background.position.x, 0.01f);
    }

    [Fact]
    public void FullScreenImage_StretchesToTheScreen()
    {
        Vector2 size = Object.FindObjectOfType<ImageProcess>().GetComponent<RectTransform>().sizeDelta;
        Assert.Equal(Screen.width, size.x);
        Assert.Equal(Screen.height, size.y);
    }

    [Fact]
    public void Input_TopTapsAndTapsWhilePausedDoNothing()
    {
        StartLevel();
        Play("tap left top", "tap right top", "wait 1");
        Assert.Equal(1, Alpha(Player(0)));
        Assert.Equal(0, Body.velocity.y);
        // Taps made while the menu is open and time stopped have no effect, even after it closes.
        Play("esc", "wait 13", "tap left", "tap right", "esc", "wait 13", "wait 1");
        Assert.Equal(1, Alpha(Player(0)));
        Assert.Equal(0, Body.velocity.y);
        Assert.False(Object.FindObjectOfType<FXChange>().turnBlueFX.activeSelf);
    }

    [Fact]
    public void Input_AHeldTouchJumpsAndSwapsOnce()
    {
        StartLevel();
        Hold(600);
        // 80 frames of a held right touch jump once and land back at y 0.5; repeated jumps would
        // leave the player in the air.
        Assert.Equal(0.5f, Player(0).transform.position.y, 0.01f);
        Hold(200);
        Assert.Equal(0, Alpha(Player(0)));
    }

    /// <summary>Holds a lower touch at x for 80 frames, long enough to land from a jump or type a line.</summary>
    static void Hold(float x)
    {
        // x 600 acts as a right tap and 200 as a left one, y 100 as a lower touch; only frame 0 is
        // Began, the other 79 Stationary, so the game sees one press held down.
        for (int i = 0; i < 80; i++)
            Host.Frame(new[] { new Touch { position = new Vector2(x, 100), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } });
    }

    [Fact]
    public void Swap_ANormalSpikeNeverToggles()
    {
        StartLevel();
        Spike spike = Object.FindObjectOfType<Spike>();
        spike.isNormal = true;
        Play("tap left");
        Assert.Equal(0.4f, Alpha(spike.gameObject));
        Assert.False(spike.GetComponent<Collider2D>().enabled);
    }
}
