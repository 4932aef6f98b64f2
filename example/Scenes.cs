// Part of the start: stands in for the scene files, building each scene's objects in code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 (the title) and scenes 1 to 5 (the levels) with their fields set, as the scene
/// files hold them.
/// </summary>
public static class Scenes
{
    public const int groundLayer = 8;
    /// <summary>The panels, buttons and effects that the screen lists while they are active.</summary>
    public static readonly List<GameObject> shown = new List<GameObject>();
    /// <summary>The animation states that the scenes' clips and scripts play.</summary>
    public static readonly string[] states = { "jump", "dead", "idle", "SpringOn", "itemMove", "PauseShow", "PauseClose" };

    public static void Register()
    {
        SceneManager.AddScene(0, Title);
        for (int i = 1; i <= 5; i++)
        {
            bool last = i == 5;
            SceneManager.AddScene(i, () => Level(last));
        }
    }

    static void Title()
    {
        shown.Clear();
        Make("Title").AddComponent<PressAnyKey>();
        GameObject bgm = Make("BGM");
        bgm.AddComponent<AudioSource>();
        bgm.AddComponent<BGMManager>().audios = new[] { new AudioClip { name = "Intro", length = 3 }, new AudioClip { name = "Loop", length = 4 } };
        GameObject image = Make("TitleImage");
        image.AddComponent<RectTransform>();
        image.AddComponent<Image>();
        image.AddComponent<ImageProcess>();
        shown.Add(image);
    }

    static void Level(bool last)
    {
        shown.Clear();
        GameObject zero = Make("Zero");
        var players = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject p = Make("Player" + i);
            Box<BoxCollider2D>(p, 0.8f, 1);
            p.tag = "Player";
            p.AddComponent<Rigidbody2D>();
            p.AddComponent<SpriteRenderer>();
            Animator anim = p.AddComponent<Animator>();
            anim.AddEvent("dead", 1, "AnimDone");
            anim.AddEvent("jump", 0, "SetDustFX");
            PlayerMovement move = p.AddComponent<PlayerMovement>();
            move.alphaEqualsOne = i == 1;
            move.checkRadius = 0.2f;
            move.groundLayer = 1 << groundLayer;
            move.groundCheck = Make("GroundCheck", 0, -0.5f, p.transform).transform;
            move.dust = Make("Dust" + i, 0, 0, p.transform, false);
            shown.Add(move.dust);
            p.AddComponent<PlayerAnimation>();
            players[i] = p;
        }

        GameManager gm = Make("GameManager").AddComponent<GameManager>();
        gm.Player = players;
        gm.zero = zero.transform;

        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        ui.PauseMenu = Panel("PauseMenu", null, false);
        ui.PauseMenu.AddComponent<Animator>();
        ui.PausePanel = Panel("PausePanel", ui.PauseMenu, true);
        ui.Btn_Resume = Button("Btn_Resume", ui.PausePanel, ui.Resume);
        Button("Btn_Restart", ui.PausePanel, gm.NewGame);
        Button("Btn_ChooseLevel", ui.PausePanel, ui.ChooseLevel);
        Button("Btn_Staff", ui.PausePanel, ui.StaffBtn);
        Button("Btn_Quit", ui.PausePanel, gm.QuitGame);
        ui.LevelPanel = Panel("LevelPanel", ui.PauseMenu, false);
        Action[] levels = { gm.Level1, gm.Level2, gm.Level3, gm.Level4, gm.Level5 };
        for (int i = 0; i < levels.Length; i++) Button("Btn_Level" + (i + 1), ui.LevelPanel, levels[i]);
        ui.StaffPanel = Panel("StaffPanel", ui.PauseMenu, false);
        Button("Btn_CloseStaff", ui.StaffPanel, ui.CloseStaffMenu);
        ui.LevelComplete = Panel("LevelComplete", null, false);
        Button("Btn_Next", ui.LevelComplete, gm.NextLevel);
        Button("Btn_Pause", null, ui.PauseBtn);
        Button("Btn_Jump", null, players[0].GetComponent<PlayerMovement>().ButtonJump)
            .GetComponent<Button>().onClick.AddListener(players[1].GetComponent<PlayerMovement>().ButtonJump);

        var rooms = new GameObject[5];
        for (int i = 0; i < rooms.Length; i++) rooms[i] = Room("Room" + i);
        GameObject link = Make("LinkRoom", 0, 0, null, false);
        Ground(link, 15, 30);
        GameObject goal = Make("Goal", 15, 1.5f, link.transform, false);
        Box<BoxCollider2D>(goal, 1, 3, true);
        if (last) FinalGoal(goal.AddComponent<Goal1>());
        else goal.AddComponent<Goal>();
        MapGenerator map = Make("Map").AddComponent<MapGenerator>();
        map.zero = zero.transform;
        map.grids = rooms;
        map.linkRoom = link;

        GameObject camera = Make("Main Camera");
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.target = players[0];
        follow.offset = new Vector3(0, 1, -10);
        CameraShaker shaker = camera.AddComponent<CameraShaker>();
        foreach (string field in new[] { "shakeDuration", "shakeXMagnitude", "shakeYMagnitude" })
            typeof(CameraShaker).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shaker, 0.3f);
        Make("Background").AddComponent<BackgroundMove>().moveSpeed = 0.5f;

        FXChange fx = Make("FXChange").AddComponent<FXChange>();
        fx.charaIn = players[0];
        fx.charaOut = players[1];
        fx.turnBlueFX = Effect("BlueFX");
        fx.turnRedFX = Effect("RedFX");

        GameObject hint = Make("Hint", 5, 1);
        Box<BoxCollider2D>(hint, 1, 4, true);
        ShowText showText = hint.AddComponent<ShowText>();
        showText.txt_Tutorial = Make("Tutorial").AddComponent<Text>();
        showText.text = "Tap right to jump\\nTap left to swap";
        showText.image = Panel("TutorialImage", null, false);
        showText.ifShow = true;
        showText.time = 1.5f;
        GameObject item = Make("Item", 8, 1);
        Box<BoxCollider2D>(item, 1, 4, true);
        item.AddComponent<Animator>();
        item.AddComponent<ItemMove>();
        shown.Add(item);
    }

    /// <summary>A 50-unit room: ground, a switching platform over a gap, a spike and a spring.</summary>
    static GameObject Room(string name)
    {
        GameObject room = Make(name, 0, 0, null, false);
        Ground(room, 10, 20);
        GameObject platform = Make("Platform", 23, -1, room.transform);
        platform.layer = groundLayer;
        Box<TilemapCollider2D>(platform, 6, 2);
        platform.AddComponent<TilemapRenderer>();
        platform.AddComponent<Switchs>();
        Ground(room, 38, 24);
        GameObject spike = Make("Spike", 12, 0.5f, room.transform);
        spike.tag = "Spike";
        Box<BoxCollider2D>(spike, 1, 1, true);
        spike.AddComponent<SpriteRenderer>();
        spike.AddComponent<Spike>().alphaEqualsOne = true;
        GameObject spring = Make("Spring", 44, 0.25f, room.transform);
        Box<BoxCollider2D>(spring, 1, 0.5f, true);
        spring.AddComponent<Animator>();
        spring.AddComponent<Spring>().givenForce = 20;
        return room;
    }

    static void FinalGoal(Goal1 goal)
    {
        goal.Boy = Make("Boy", 0, 0, null, false);
        shown.Add(goal.Boy);
        goal.tips = Make("Tips").AddComponent<Text>();
        goal.Panel = Panel("DialogPanel", null, false);
        DialogSystem dialog = goal.Panel.AddComponent<DialogSystem>();
        dialog.Name = Make("DialogName", 0, 0, goal.Panel.transform).AddComponent<Text>();
        dialog.textLabel = Make("DialogText", 0, 0, goal.Panel.transform).AddComponent<Text>();
        dialog.testFile = Resources.Load<TextAsset>("Dialog");
        dialog.textSpeed = 0.05f;
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static void Box<T>(GameObject go, float width, float height, bool trigger = false) where T : Collider2D
    {
        T box = go.AddComponent<T>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static void Ground(GameObject room, float x, float width)
    {
        GameObject ground = Make("Ground", x, -1, room.transform);
        ground.layer = groundLayer;
        Box<BoxCollider2D>(ground, width, 2);
    }

    static GameObject Panel(string name, GameObject parent, bool active)
    {
        GameObject panel = Make(name, 0, 0, parent?.transform, active);
        panel.AddComponent<Image>();
        shown.Add(panel);
        return panel;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        GameObject button = Panel(name, parent, true);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Make(name, 0, 0, null, false);
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<Animator>().AddEvent(Animator.Entry, 0.5f, "Finish");
        effect.AddComponent<ColorChangeFX>();
        shown.Add(effect);
        return effect;
    }
}
