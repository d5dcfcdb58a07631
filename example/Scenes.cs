// The scenes, built in code as the editor would lay them out: every object that the scripts find or
// are given, with the inspector's values.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and hands the made objects to the scripts through their public fields.
/// Build clears the old scene first, so only the new scene's objects remain.
/// </summary>
public static class Scenes
{
    /// <summary>Builds SCENE in place of the running one; false for a scene this program does not have.</summary>
    public static bool Build(string scene, TextWriter output)
    {
        Action build;
        switch (scene)
        {
            case "IntroScene": build = Intro; break;
            case "InGameScene": build = InGame; break;
            case "Login": build = Login; break;
            case "Main": build = MainScene; break;
            case "PlayerMove": build = PlayerMove; break;
            case "SceneMove": build = SceneMove; break;
            case "ObjectManager": build = ObjectManager; break;
            // The LobbyScene case and unknown names print a note and return false before
            // ClearScene. The running scene therefore stays.
            case "LobbyScene":
                output.WriteLine("LobbyScene was asked for: it is not part of this program");
                return false;
            default:
                output.WriteLine("no scene " + scene);
                return false;
        }
        // The old scene is cleared before the builder runs, so objects of the new scene are not
        // removed with it.
        Engine.ClearScene();
        build();
        output.WriteLine("loaded " + scene);
        return true;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        return Place(go, parent, x, y, active);
    }

    static GameObject Ui(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        // Unlike Obj, the object gets a RectTransform, as UI objects have.
        GameObject go = new GameObject(name, typeof(RectTransform));
        return Place(go, parent, x, y, active);
    }

    static GameObject Place(GameObject go, GameObject parent, float x, float y, bool active)
    {
        // The local position is set after parenting, so x and y are offsets from the parent.
        // Activity is set last, so an object asked to be inactive is built inactive.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T With<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = With<Text>(Ui(name, parent, 0, 0, active));
        label.text = text;
        return label;
    }

    static GameObject Block(string name, string tag = "Untagged")
    {
        // Blocks are made through Engine.Prefab rather than Obj, then tagged and given a
        // SpriteRenderer.
        GameObject block = Engine.Prefab(name);
        block.tag = tag;
        With<SpriteRenderer>(block);
        return block;
    }

    static GameObject[] Blocks(string kind, int count)
    {
        // The names run from kind0 to kind(count-1). For example, Blocks("EasyBlock", 4) gives
        // EasyBlock0 through EasyBlock3.
        return Enumerable.Range(0, count).Select(i => Block(kind + i)).ToArray();
    }

    // The block prefabs that both spawners are given.
    static void GiveBlocks(dynamic spawner)
    {
        // dynamic lets one method fill both ObjectManager1 and ObjectManager. The fields are
        // resolved at run time, so a spawner lacking one throws then. The counts are 4, 7, 20, 21
        // and 3.
        spawner.EasyBlock = Blocks("EasyBlock", 4);
        spawner.NormalBlock = Blocks("NormalBlock", 7);
        spawner.HardBlock = Blocks("HardBlock", 20);
        spawner.HellBlock = Blocks("HellBlock", 21);
        spawner.BonusBlock = Blocks("BonusBlock", 3);
        // Index 0 is the start line and index 1 the finish line, each tagged with its own name.
        spawner.LineBlock = new[] { Block("StartLine", "StartLine"), Block("FinishLine", "FinishLine") };
    }

    static void Intro()
    {
        GameObject manager = Obj("IntroManager");
        IntroManager intro = With<IntroManager>(manager);
        GameObject gpgs = Obj("gpgs");
        With<GPGS>(gpgs);
        GameObject canvas = Ui("Canvas");
        With<Canvas>(canvas);
        GameObject bi = Ui("BI_box", canvas);
        With<Image>(bi);
        // The tap button carries an Image, a Collider2D and a Send that targets the manager's
        // LobbyStart method.
        GameObject tap = Ui("TapBtn", canvas, 0, -200);
        With<Image>(tap);
        With<Collider2D>(tap);
        Send send = With<Send>(tap);
        send.Target = manager;
        send.MethodName = "LobbyStart";
        Image fade = With<Image>(Ui("Fade", canvas));
        // The fade image starts opaque black, at alpha 1.
        fade.color = new Color(0f, 0f, 0f, 1f);

        intro.gpgs = gpgs;
        intro.BI_box = bi;
        intro.TapBtn = tap;
        intro.fade = fade;
    }

    static void InGame()
    {
        // IngameManager, GPGS, Animator, SpriteRenderer and Rigidbody2D all sit on one object
        // named Player, the name Host.Meet looks for. Its two effect children start inactive.
        GameObject player = Obj("Player", null, -2, 1);
        IngameManager game = With<IngameManager>(player);
        With<GPGS>(player);
        Animator animator = With<Animator>(player);
        With<SpriteRenderer>(player);
        With<Rigidbody2D>(player);
        Obj("FeverEffect", player, 0, 0, false);
        Obj("GasEffect", player, -0.3f, -0.3f, false);
        game.Player = animator;

        GameObject shuriken = Engine.Prefab("Shuriken");
        shuriken.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        With<SpriteRenderer>(shuriken);
        With<Shuriken>(shuriken);
        game.Shuriken = shuriken;
        game.CoinPref = Block("Coin", "GoldCoin");

        // The spawner sits at x = 10.
        ObjectManager1 spawner = With<ObjectManager1>(Obj("Spawner", null, 10, 0));
        GiveBlocks(spawner);

        GameObject stageBG = Obj("StageBG");
        // Five inactive backgrounds each get two Roof tiles, at x = 0 and x = 8.61.
        foreach (string name in new[] { "BackGround1", "BackGround2", "BackGround3", "BackGround4", "BackGroundB" })
        {
            GameObject background = Obj(name, stageBG, 0, 0, false);
            for (int i = 0; i < 2; i++)
            {
                GameObject tile = Obj("Roof" + (i + 1), background, i * 8.61f, 0);
                With<SpriteRenderer>(tile);
                With<RoofScroll>(tile);
            }
        }
        game.StageBG = stageBG;
        GameObject stageObj = Obj("StageObj");
        // Five stage objects, all built inactive.
        foreach (string name in new[] { "EasyStage", "NormalStage", "HardStage", "HellStage", "BonusStage" })
            Obj(name, stageObj, 0, 0, false);
        game.StageObj = stageObj;

        GameObject canvas = Ui("Canvas");
        With<Canvas>(canvas);
        GameObject sub = Ui("Sub_GUI", canvas, 0, 300);
        With<Image>(Ui("StageBg", sub));
        Label("StageTxt", sub);
        Label("HellTxt", sub, "HELL");
        game.Sub_GUI = sub;

        game.Hp1 = HpBar(game, 1, canvas, -300, 200);
        game.Hp2 = HpBar(game, 2, canvas, -276, 183);
        // Bar 1 gets the higher sorting order, -1 against -2.
        game.Hp1.sortingOrder = -1;
        game.Hp2.sortingOrder = -2;
        // BackBG1 starts hidden while BackBG2 stays visible.
        game.BackBG1.SetActive(false);

        game.TagBtn = Ui("TagBtn", canvas, -350, -250);
        // The tag button's only listener calls CharChange(2).
        With<Button>(game.TagBtn).onClick.AddListener(() => game.CharChange(2));
        game.Item_Coin = Ui("Item_Coin", canvas, -250, 250);
        With<Image>(game.Item_Coin);
        game.Text_Gold = Label("GoldTxt", canvas);
        game.Text_score = Label("ScoreTxt", canvas);
        game.Text_Meter = Label("MeterTxt", canvas);
        game.item3_count = Label("ItemCount", canvas);
        game.GB = With<GameButton>(Ui("GB", canvas, -350, -350));
        game.GB2 = With<GameButton>(Ui("GB2", canvas, 350, -350));
        game.Speed = 10f;

        // Cut and Char start 1000 units to the right and Fever 600 units up, all inside the
        // inactive FeverGUI.
        GameObject fever = Ui("FeverGUI", canvas, 0, 0, false);
        With<Image>(Ui("Cut", fever, 1000, 0));
        With<Image>(Ui("Char", fever, 1000, 0));
        With<Image>(Ui("Fever", fever, 0, 600));
        game.FeverGUI = fever;
        GameObject finish = Ui("FinishGUI", canvas, 0, 0, false);
        Ui("gameover", finish);
        Ui("clear", finish);
        game.FinishGUI = finish;
        game.Pause_GUI = Ui("Pause_GUI", canvas, 0, 0, false);
        // Several objects are named Canvas. While these panels are hidden, Host's Named prefers
        // the active top canvas.
        GameObject pauseCanvas = Ui("Canvas", game.Pause_GUI);
        With<Image>(Ui("stageBg", pauseCanvas));
        Label("stageTxt", pauseCanvas);
        game.Final_GUI = Ui("Final_GUI", canvas, 0, 0, false);
        GameObject finalCanvas = Ui("Canvas", game.Final_GUI);
        With<Image>(Ui("stageBg", finalCanvas));
        Label("stageTxt", finalCanvas);
        Ui("Coinx2", finalCanvas);
        Label("score", finalCanvas);
        Label("CoinTxt", finalCanvas);
        Ui("newrecord", finalCanvas, 0, 0, false);
        With<Image>(Ui("grade", finalCanvas));

        game.Bgm = With<AudioSource>(Obj("Bgm"));
        // The position of a clip in this array is its index in game.Sound.
        game.Sound = new[] { "SilverCoin", "Bump", "GoldCoin", "Dia", "Gem", "Item", "NewRecord", "Heal", "Jet", "Headbutt" }
            .Select(n => new AudioClip { name = n }).ToArray();
    }

    // One character's HP bar: the canvas, the panel that moves on a swap, the portrait and the slider.
    static Canvas HpBar(IngameManager game, int n, GameObject canvas, float x, float y)
    {
        // HpBar(game, 2, ...) makes Hp2, then rect2 at (-276, 183) holding Char02, HealthBar2 at
        // (60, 0) and BackBG2. BackBg2 under the bar holds Panel; for bar 1 it holds Panel2.
        GameObject hp = Ui("Hp" + n, canvas);
        GameObject rect = Ui("rect" + n, hp, x, y);
        With<Image>(Ui("Char0" + n, rect));
        GameObject bar = Ui("HealthBar" + n, rect, 60, 0);
        Slider slider = With<Slider>(bar);
        Ui("Background", bar);
        Ui("Fill Area", bar);
        GameObject handle = Ui("Handle" + n, Ui("Handle Slide Area", bar));
        Ui(n == 1 ? "Panel2" : "Panel", Ui("BackBg" + n, bar));
        // This BackBG object under rect, not the BackBg under the bar, is what the BackBG1 and
        // BackBG2 fields get.
        GameObject back = Ui("BackBG" + n, rect);
        if (n == 1)
        {
            game.rect1 = (RectTransform)rect.transform;
            game.healthBarSlider1 = slider;
            game.Handle1 = handle;
            game.BackBG1 = back;
        }
        else
        {
            game.rect2 = (RectTransform)rect.transform;
            game.healthBarSlider2 = slider;
            game.Handle2 = handle;
            game.BackBG2 = back;
        }
        // The canvas is added to the Hp object last and returned, so the caller can set its
        // sorting order.
        return With<Canvas>(hp);
    }

    static void Login()
    {
        Login login = With<Login>(Obj("Login"));
        // The port comes from LOGIN_PORT and falls back to 8765, the port LoginServer uses when
        // given none.
        login.url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LOGIN_PORT") ?? "8765") + "/game_login.php";
        GameObject canvas = Ui("Canvas");
        login.SetId(With<InputField>(Ui("IdInput", canvas, 0, 100)));
        login.SetPass(With<InputField>(Ui("PassInput", canvas, 0, 0)));
        // No listener is added to LoginBtn here.
        With<Button>(Ui("LoginBtn", canvas, 0, -100));
        Label("logText", canvas);
    }

    static void MainScene()
    {
        With<Main>(Obj("Main"));
    }

    static void PlayerMove()
    {
        PlayerMove move = With<PlayerMove>(Obj("Player"));
        GameObject canvas = Ui("Canvas");
        move.healthBarSlider = With<Slider>(Ui("HealthBar", canvas));
        // The slider starts at 1, which is its default maximum.
        move.healthBarSlider.value = 1f;
        // The Game Over label is built inactive.
        move.gameOverText = Label("GameOverText", canvas, "Game Over", false);
    }

    static void SceneMove()
    {
        With<SceneMove>(Obj("SceneMove"));
    }

    static void ObjectManager()
    {
        // This scene holds only the spawner at x = 10, with the same blocks as InGame.
        GiveBlocks(With<ObjectManager>(Obj("Spawner", null, 10, 0)));
    }
}
