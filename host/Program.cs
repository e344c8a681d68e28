// The one short example that does Unity's part and no more: it loads the data, builds the objects of
// the scenes "menu" and "batlescene" as Unity would load them, registers both for SceneManager and
// runs the stand-in frame loop in real time with keys read from the console.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CriWare;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of both scenes in code and hands each builder to Engine under its scene name.
/// Setup also registers the shared effect templates and loads the JSON data, and Main calls it
/// before any scene is loaded.
/// </summary>
public static class Game
{
    /// <summary>
    /// Set on the first call, so a second Setup returns at once instead of registering the effects
    /// and scenes again.
    /// </summary>
    static bool loaded;

    /// <summary>Loads the assets and registers the scenes, once.</summary>
    public static void Setup()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        // Parent of the effect templates. It is kept inactive and marked to outlive scene loads,
        // so the templates under it persist between the menu and the battle as prefabs would.
        var effects = Make("effects", null);
        effects.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(effects);
        foreach (var name in new[] { "SlashEffect", "FireEffect", "IceEffect", "ThunderEffect", "ShieldEffect" })
        {
            var effect = Make(name, effects.transform, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken), typeof(CFX_AutoRotate));
            effect.GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 180);
            // Registered before Assets.Load so that a JSON field naming one of these effects
            // resolves to it. Load fills fields only after reading every file, and it looks names
            // up in the same table.
            Assets.Add(effect);
        }
        // Reads every *.json file in the data folder beside the program. A type name that matches
        // nothing, or a field naming a missing asset, throws here and stops startup.
        Assets.Load(Path.Combine(AppContext.BaseDirectory, "data"));
        // Scene names are matched exactly as given, so the battle must be loaded as "batlescene".
        // Each builder is passed to Engine rather than run here.
        Engine.AddScene("menu", BuildMenu);
        Engine.AddScene("batlescene", BuildBattle);
    }

    /// <summary>
    /// Creates a named object under parent, or at the root when parent is null, and adds the
    /// component types in the order given. That order matters where one component's Start must
    /// follow another's, as at the end of BuildBattle.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// Works like Make, then adds T after any extra components and returns that T component.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] components) where T : Component =>
        Make(name, parent, components).AddComponent<T>();

    /// <summary>What both scenes hold: the event system, the data lists and the camera.</summary>
    static Transform Common()
    {
        // Both builders call Common, so each scene load makes fresh copies of these objects.
        Make("EventSystem", null, typeof(EventSystem));
        var data = Add<LoadActionData>("LoadActionData", null);
        // Set writes a serialized field by its exact name, spelled as the class declares it. A
        // name that matches no field throws, and so does Get for a missing name or an asset of the
        // wrong type.
        Assets.Set(data, "migiclist", Assets.Get<MagicList>("MagicList"));
        Assets.Set(data, "submigiclist", Assets.Get<SubMagicList>("SubMagicList"));
        Assets.Set(data, "attacklist", Assets.Get<AttackList>("AttackList"));
        Assets.Set(data, "statelist", Assets.Get<StateList>("StateList"));
        Assets.Set(data, "monsterdata", Assets.Get<MonsterData>("MonsterData"));
        Assets.Set(data, "playerdata", Assets.Get<PlayerData>("PlayerData"));
        // WorldToScreenPoint projects from this position. For example, the point (0, 1, 0) lies 2
        // units ahead and maps to the screen centre (960, 540).
        Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 1, -2);
        // Inactive holder for the templates each builder makes; scene components receive them
        // through Set as prefab references.
        var prefabs = Make("prefabs", null);
        prefabs.SetActive(false);
        return prefabs.transform;
    }

    static void BuildMenu()
    {
        var prefabs = Common();
        // Template for one entry of the character list, with a select image child. Only SelectMenu
        // is given a reference to it.
        var character = Make("Character", prefabs, typeof(RectTransform), typeof(Button), typeof(Image), typeof(UISelectCharacter));
        Make("select", character.transform, typeof(Image));
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        Make("player", canvas, typeof(RectTransform));
        foreach (var name in new[] { "name", "type", "explanation" })
        {
            Make(name, canvas, typeof(TextMeshProUGUI));
        }
        var menu = Add<SelectMenu>("SelectMenu", null);
        Assets.Set(menu, "CharacterPrefab", character);
        // team is assigned directly, while CharacterPrefab goes through Set, which also reaches
        // non-public [SerializeField] fields.
        menu.team = Assets.Get<TeamData>("TeamData");
    }

    static void BuildBattle()
    {
        var prefabs = Common();
        // BattleManager gets the same TeamData instance that the menu's SelectMenu holds, because
        // both read it from the one shared table.
        Assets.Set(Add<BattleManager>("BattleManager", null), "teamData", Assets.Get<TeamData>("TeamData"));
        var bgm = Add<BGM>("BGM", null);
        Assets.Set(bgm, "BGMs", new List<string> { "battle_rifarus", "battle_wicca" });
        Make("BGMSource", bgm.transform, typeof(CriAtomSource));

        var actors = Add<Actors3D>("3D", null, typeof(showEffect));
        // MonsterPlane is a template parked under prefabs; MonsterMaterial comes from the JSON
        // data.
        Assets.Set(actors, "MonsterPlane", Make("MonsterPlane", prefabs, typeof(Renderer)));
        Assets.Set(actors, "MonsterMaterial", Assets.Get<Material>("MonsterMaterial"));

        var ui = Make("UI", null, typeof(RectTransform)).transform;
        // Enemy HP bar template with its mask child. It is handed to UI at the very end of this
        // method.
        var hp = Make("EnemyHP", prefabs, typeof(RectTransform));
        Make("mask", hp.transform, typeof(RectTransform), typeof(Image));
        Assets.Set(Add<UILog>("Log", ui, typeof(RectTransform)), "logtextfield", Make("logtextfield", prefabs, typeof(RectTransform), typeof(TextMeshProUGUI)));

        // Template row for the timeline. It holds label and user, then five images target0 to
        // target4 under targets, then target, frame and secret. UITask is added only after all of
        // these children exist, and UITaskPrefab holds that component rather than the object.
        var row = Make("UITask", prefabs, typeof(RectTransform), typeof(Canvas)).transform;
        Make("label", row, typeof(TextMeshProUGUI));
        Make("user", row, typeof(Image));
        var targets = Make("targets", row, typeof(Canvas)).transform;
        for (var i = 0; i < 5; i++)
        {
            Make($"target{i}", targets, typeof(Image));
        }
        Make("target", row, typeof(Image));
        Make("frame", row, typeof(Image));
        Make("secret", row, typeof(Image));
        Assets.Set(Add<UITimeline>("Timeline", ui, typeof(RectTransform)), "UITaskPrefab", row.gameObject.AddComponent<UITask>());

        var select = Add<UISelectAction>("SelectAction", ui, typeof(RectTransform), typeof(Canvas));
        var category = Make("Category", select.transform, typeof(Canvas)).transform;
        // Each category button is paired with the matching UISelectAction method, which its Button
        // calls through onClick.
        foreach (var (name, onClick) in new (string, UnityEngine.Events.UnityAction)[] { ("攻撃", select.selectAtack), ("魔法", select.selectMagic), ("アイテム", select.selectItem) })
        {
            var button = Make(name, category, typeof(Button));
            Make("label", button.transform, typeof(TextMeshProUGUI));
            Make("select", button.transform, typeof(Image));
            button.AddComponent<UISelectButton>();
            button.GetComponent<Button>().onClick.AddListener(onClick);
        }
        // Three slots of six buttons each, named Attack1 to Attack6, Magic1 to Magic6 and Item1 to
        // Item6. Each UIActionSlot is added after its buttons.
        foreach (var name in new[] { "Attack", "Magic", "Item" })
        {
            var slot = Make(name, select.transform, typeof(Canvas)).transform;
            for (var i = 1; i <= 6; i++)
            {
                Make($"{name}{i}", slot, typeof(Button), typeof(TextMeshProUGUI), typeof(UIActionButton));
            }
            slot.gameObject.AddComponent<UIActionSlot>();
        }
        Make("EscBack", select.transform);
        // HelpText sits under SkillHelpUI, the object that carries the Animator.
        Make("HelpText", Make("SkillHelpUI", select.transform, typeof(Animator)).transform, typeof(RectTransform), typeof(TextMeshProUGUI));

        Make("Target", ui, typeof(RectTransform), typeof(UISelectTarget));
        Make("Damage", ui, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(UIDamage));
        Make("Heal", ui, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(UIHeal));
        // In the player info, HPbar, CurrentHP, currentHPText and MaxHP nest in that order, with
        // Playernamespace beside HPbar. InfoUI is added to HPUI after those children.
        var info = Make("infoUI", ui, typeof(RectTransform)).transform;
        var hpUI = Make("HPUI", info, typeof(RectTransform)).transform;
        var hpText = Make("currentHPText", Make("CurrentHP", Make("HPbar", hpUI, typeof(Image)).transform).transform, typeof(TextMeshProUGUI));
        Make("MaxHP", hpText.transform, typeof(TextMeshProUGUI));
        Make("Playernamespace", hpUI, typeof(TextMeshProUGUI));
        hpUI.gameObject.AddComponent<InfoUI>();
        // The SP text sits under PlayerCostUI, a plain child of infoUI.
        Make("SP", Make("PlayerCostUI", info).transform, typeof(TextMeshProUGUI));
        // Added last so the other components' Start runs first and finds SkillHelpUI before UI hides it.
        ui.gameObject.AddComponent<UI>().enemyHpUIPrefab = hp;
    }
}

/// <summary>
/// Only these eight console keys reach the game; ReadKeys drops any other key.
/// </summary>
public static class Program
{
    static readonly Dictionary<ConsoleKey, KeyCode> keys = new Dictionary<ConsoleKey, KeyCode>
    {
        [ConsoleKey.LeftArrow] = KeyCode.LeftArrow, [ConsoleKey.RightArrow] = KeyCode.RightArrow,
        [ConsoleKey.UpArrow] = KeyCode.UpArrow, [ConsoleKey.DownArrow] = KeyCode.DownArrow,
        [ConsoleKey.Enter] = KeyCode.Return, [ConsoleKey.Escape] = KeyCode.Escape,
        [ConsoleKey.A] = KeyCode.A, [ConsoleKey.D] = KeyCode.D,
    };

    /// <summary>Starts at "menu", or at the scene named by the first argument.</summary>
    public static void Main(string[] args)
    {
        // Setup comes first so that the scenes are registered and the data loaded before the first
        // LoadScene.
        Game.Setup();
        // Input is read on a background thread, which does not keep the process alive. Each
        // recognised key becomes one Input.Press.
        new Thread(ReadKeys) { IsBackground = true }.Start();
        // When given, the first argument names the starting scene, so "batlescene" skips the menu.
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "menu");
        var clock = Stopwatch.StartNew();
        for (long frame = 0; ; frame++)
        {
            Engine.Frame();
            // After frame n the loop sleeps until n × Step seconds from the start. For example,
            // with a step of 0.02 s, frame 50 is due at 1000 ms, so at 990 ms it sleeps 10 ms. A
            // loop that runs late never sleeps, and it runs frames back to back until it catches
            // up, skipping none.
            var wait = (int)(frame * Engine.Step * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }

    /// <summary>Keys from a terminal; from redirected input, words such as "right enter esc".</summary>
    static void ReadKeys()
    {
        // A terminal is read one key at a time without echo, blocking on each press. This loop
        // never ends, so the word reader below runs only for redirected input.
        if (!Console.IsInputRedirected)
        {
            while (true)
            {
                if (keys.TryGetValue(Console.ReadKey(true).Key, out var key))
                {
                    Input.Press(key);
                }
            }
        }
        // Redirected input stops at the end of the stream; the thread then ends while the frame
        // loop runs on without input.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // The arrow form is tried first, so "right" becomes RightArrow, and "enter" and
                // "esc" are the two special words. Case is ignored. A word such as "a" fails as
                // "aArrow" and is then parsed on its own as A.
                if (Enum.TryParse(word == "enter" ? "Enter" : word == "esc" ? "Escape" : word + "Arrow", true, out ConsoleKey k) || Enum.TryParse(word, true, out k))
                {
                    // A word that parses to a key outside the table is skipped, and so is one that
                    // parses to nothing.
                    if (keys.TryGetValue(k, out var key))
                    {
                        Input.Press(key);
                    }
                }
            }
        }
    }
}
