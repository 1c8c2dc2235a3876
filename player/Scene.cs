/*
 * Builds the whole scene in code, between Engine.Load, which clears the previous scene, and
 * Engine.Awaken, which sends Awake to active objects once every field is wired. Templates are
 * first built as ordinary objects with their children and then turned into prefabs. The managers,
 * panels, labels and characters are stored in fields of GameManager, ResourceManager and
 * UIManager.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scene: every object, prefab and wired field that the scripts expect, built in code as
/// the engine would load it, then awakened. The field spans x -0.6..0.6 and y -0.8..0.8.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Indexed by (int)CharType in Character, so each CharType value must lie in 0..7: a character
    /// whose value is 5 costs 500 gold, and a value of 8 would throw.
    /// </summary>
    public static readonly int[] Prices = { 0, 100, 200, 300, 400, 500, 700, 1000 };

    public static void Build()
    {
        Engine.Load();
        var gm = Make("GameManager").AddComponent<GameManager>();
        var rm = Make("ResourceManager").AddComponent<ResourceManager>();
        var ui = Make("UI").AddComponent<UIManager>();
        ui.gameObject.AddComponent<Animator>();
        var uiBackground = Make("UIBackground").AddComponent<UIBackground>();
        uiBackground.gameObject.AddComponent<Animator>();
        var background = Make("Background").AddComponent<Background>();
        var floors = Make("FloorsAndTouchArea");
        // With the 480 x 640 screen, a half height of 0.8 gives a half width of 0.8 × 480 / 640 =
        // 0.6, so the whole screen maps onto the field's x -0.6..0.6 and y -0.8..0.8.
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>().orthographicSize = 0.8f;

        // Touch areas just outside the pad lines (x = ±0.52, y = ±0.72).
        TouchArea(floors, "Floor_Top", 0, 0.76f, 1.2f, 0.08f);
        // Each area straddles its line: Floor_Right at x 0.56 with width 0.08 spans 0.52..0.60,
        // and Floor_Top at y 0.76 spans 0.72..0.80.
        TouchArea(floors, "Floor_Right", 0.56f, 0, 0.08f, 1.44f);
        TouchArea(floors, "Floor_Bottom", 0, -0.76f, 1.2f, 0.08f);
        TouchArea(floors, "Floor_Left", -0.56f, 0, 0.08f, 1.44f);
        // Deactivated before Awaken, so the areas get no Awake until SetActive(true), when
        // Engine.Activated wakes them.
        floors.SetActive(false);

        var pad = Make("PF_Cicle");
        pad.AddComponent<Animator>();
        Circle(Make("Circle", pad, "Circle"), 0.05f, false);
        gm.PF_Cicle = Prefab(pad);

        var ufo = Body("PF_UFO", "UFO");
        // Saucers and characters have solid circles while coins and fists are triggers: two solid
        // circles meeting get OnCollisionEnter2D, and a pair with a trigger gets OnTriggerEnter2D.
        Circle(ufo, 0.04f, false);
        ufo.AddComponent<UFO>().Sound_Explosion = Clip("Sound_Explosion");
        gm.PF_UFO = Prefab(ufo);

        var coin = Body("PF_Coin", "Coin");
        Circle(coin, 0.03f, true);
        coin.AddComponent<Coin>().CoinSound = Clip("CoinSound");
        gm.PF_Coin = Prefab(coin);

        var combo = Make("PF_Combo");
        combo.AddComponent<Animator>();
        var comboCs = combo.AddComponent<Combo>();
        // The renderers are children of the combo; Engine.Clone remaps fields that point into the
        // template, so each instantiated combo drives its own copies.
        comboCs.Number0 = Make("Number0", combo).AddComponent<SpriteRenderer>();
        comboCs.Number1 = Make("Number1", combo).AddComponent<SpriteRenderer>();
        comboCs.Combos = Make("Combos", combo).AddComponent<SpriteRenderer>();
        gm.PF_Combo = Prefab(combo);
        gm.SoundFail = Clip("SoundFail");

        var particle = Body("PF_Particle");
        particle.AddComponent<ParticleCS>();
        rm.PF_Particle = Prefab(particle);

        var cloud = Make("PF_Cloud");
        cloud.AddComponent<Animator>();
        cloud.AddComponent<Cloud>();
        Make("Sprite", cloud).AddComponent<SpriteRenderer>();
        Make("Clouds", uiBackground.gameObject).AddComponent<Cloud_Manager>().PF_Cloud = Prefab(cloud);

        background.BackgroundImagePos = Make("BackgroundImage", background.gameObject).transform;

        var root = ui.gameObject;
        ui.Splash = Make("Splash", root);
        ui.UIBasic = Make("UIBasic", root);
        ui.Gold = Label("Gold", ui.UIBasic, "");
        ui.UIMain = Make("UIMain", root);
        ui.UISoundOnOff = Make("SoundOnOff", ui.UIMain).AddComponent<Toggle>();
        ui.UICharacterSelect = Make("UICharacterSelect", root);
        ui.CharSelText = Label("CharSelText", ui.UICharacterSelect, "SELECT");
        ui.UI_Gameing = Make("UI_Gameing", root);
        ui.Score = Label("Score", ui.UI_Gameing, "0");
        ui.TopScore = Label("TopScore", ui.UI_Gameing, "");
        ui.UI_GameOver = Make("UI_GameOver", root);
        ui.AdsMovie = Make("AdsMovie", ui.UI_GameOver);
        ui.AdsMovieText = Label("AdsMovieText", ui.AdsMovie, "");
        ui.GameOverBtn = Make("GameOverBtn", ui.UI_GameOver);
        ui.GameOverContinueCountDownText = Label("GameOverText", ui.UI_GameOver, "");
        gm.GameOver = ui.UI_GameOver;
        ui.UI_Tutorial = Make("UI_Tutorial", root);
        ui.Tutorial = Make("Tutorial", ui.UI_Tutorial);
        ui.UI_Stop = Make("UI_Stop", root);
        ui.UI_OutPopup = Make("UI_OutPopup", root);

        // One character per CharType value, in ascending order of value, each left inactive;
        // Program.Show picks one by Gdata.SelectCharIndex.
        rm.CharList = Enum.GetValues(typeof(CharType)).Cast<CharType>().Select(type => Character(type, gm)).ToArray();
        rm.Numbers = Sprites("Number", 10);
        rm.Clouds = Sprites("Cloud", 5);
        rm.GameManagers = gm;
        rm.UIManagers = ui;
        rm.UIBackgrounds = uiBackground;
        rm.FloorsAndTouchArea = floors;
        rm.Backgrounds = background;
        // Last, so every Awake sees the wired fields; inactive characters and touch areas are
        // woken only when activated.
        Engine.Awaken();
    }

    static Character Character(CharType type, GameManager gm)
    {
        var go = Body(type.ToString());
        go.AddComponent<AudioSource>();
        Circle(go, 0.05f, false);
        var character = go.AddComponent<Character>();
        character.GM = gm;
        character.CharT = type;
        character.BuyGold = Prices[(int)type];
        character.SoundBounce = Clip("SoundBounce");
        var fists = Make("Body", go);
        for (int side = 0; side < 2; side++)
        {
            // Type 0 punches right, type 1 left.
            var fist = Make("Punch" + side, fists);
            fist.transform.localPosition = new Vector3(side == 0 ? 0.03f : -0.03f, 0, 0);
            Circle(fist, 0.05f, true);
            var punch = fist.AddComponent<Punch>();
            punch.Type = side;
            punch.SoundPunch = Clip("SoundPunch");
        }
        go.SetActive(false);
        return character;
    }

    /// <summary>
    /// Every object starts at the origin and Transform.parent keeps world position, so a new
    /// child's local position is minus its parent's position. That is zero here only because each
    /// parent is still at the origin when its children are made.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        return go;
    }

    static GameObject Body(string name, string tag = "Untagged")
    {
        var go = Make(name, null, tag);
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    static void Circle(GameObject go, float radius, bool trigger)
    {
        var c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    static void TouchArea(GameObject floors, string tag, float x, float y, float width, float height)
    {
        var area = Make(tag, floors, tag);
        area.transform.localPosition = new Vector3(x, y, 0);
        area.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Engine.Prefab marks only the children attached at this moment, so every child must be added
    /// before this call.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Engine.Prefab(go);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
}
