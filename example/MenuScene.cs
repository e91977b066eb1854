/*
 * Builds a menu scene on the engine host and drives it with text actions. Build puts the managers,
 * panels, top bar and health icons under inactive roots and fills each script's public fields with
 * objects made by reflection. Only then does it activate the roots, so the scripts wake with their
 * fields already set, and it ends by opening the main menu and bottom bar. Every script is
 * registered by type name in scripts, which Get, Act and Describe look up. Run steps fixed frames,
 * Act turns one action string into input or a reflected call and then runs AfterAction seconds,
 * and Describe reads back what is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the menu scene as Unity would load it (a panel object for each
/// EnumUIType handed to UIManager, the scripts on them with their fields filled, the managers, the
/// top bar, UIDepth and the health icons), runs frames and passes the player's actions on.
/// </summary>
public class MenuScene
{
    /// <summary>
    /// Seconds handed to EngineHost.Frame for each frame by Run, so AfterAction of 0.2 is four
    /// frames.
    /// </summary>
    public const float FrameTime = 0.05f;
    /// <summary>Seconds of frames that run after each action.</summary>
    public const float AfterAction = 0.2f;

    /// <summary>The scene's scripts by type name.</summary>
    public readonly Dictionary<string, Component> scripts = new Dictionary<string, Component>();

    public static MenuScene Build()
    {
        EngineHost.Reset();
        // Replaces the shared object, so UIManager.Instance, which returns mInstance, gives this
        // scene's manager from here on.
        Singleton<UIManager>.mInstance = new UIManager();
        MenuScene scene = new MenuScene();

        // The root starts inactive, so the managers' Awake methods wait until it is activated
        // below, after every panel and field exists.
        GameObject managers = Root("Managers");
        DataManager data = scene.Add<DataManager>(managers);
        // Worked fill: uiBtnAudioClip gets four new AudioClips, and audioSource gets an active
        // child object named audioSource with an AudioSource on it.
        Fill(scene.Add<SoundManager>(managers), ("uiBtnAudioClip", 4));
        Fill(scene.Add<TurntableEvent>(managers), ("skins", 2));
        scene.Add<LevelManager>(managers);
        scene.Add<GameManager>(managers);
        scene.Add<InitData>(managers);
        UIDepth depth = scene.Add<UIDepth>(managers);

        // The enum values run from 0 up without gaps, so (int)type is a valid index into panelRTFs
        // for each one.
        Array types = Enum.GetValues(typeof(EnumUIType));
        depth.panelRTFs = new RectTransform[types.Length];
        foreach (EnumUIType type in types)
        {
            // Each panel is an inactive root named after its enum value, so only OpenUI can show
            // it, and Describe prints these names.
            GameObject panel = Root(type.ToString());
            panel.AddComponent<Canvas>();
            depth.panelRTFs[(int)type] = (RectTransform)panel.transform;
            // Panel(type) reads this registration back, so the builders below must run after this
            // loop.
            Singleton<UIManager>.mInstance.SetUIObject(type, panel);
        }
        Child("FightBtn", Panel(EnumUIType.Underframe).transform);

        scene.BuildChoiceLevel();
        scene.BuildSelectGun();
        scene.BuildAchievement();
        scene.BuildTask();
        Fill(scene.Add<AwardPagePanel>(Panel(EnumUIType.AwardPagePanel)), ("awardsp", 2), ("gunsprite", 12));
        Fill(scene.Add<TurntablePanel>(Panel(EnumUIType.TurntablePanel)));
        scene.Get<TurntablePanel>().payDiamond = 50;
        Fill(scene.Add<SevensDaySignInPagePanel>(Panel(EnumUIType.SevenDaySignInPagePanel)), ("getGiftBtns", 7));
        Fill(scene.Add<GunStorePagePanel>(Panel(EnumUIType.GunStorePagePanel)));
        // TrueGunColumn sits under the gun store panel, so it is active in hierarchy only while
        // that panel is shown.
        Fill(scene.Add<TrueGunColumnPagePanel>(Child("TrueGunColumn", Panel(EnumUIType.GunStorePagePanel).transform)));

        GameObject top = Root("TopBar");
        TopPanel topPanel = scene.Add<TopPanel>(top);
        // Set before Fill, which skips non-null fields; otherwise this unlisted array would get
        // length zero.
        topPanel.RoleName = new string[] { "Soldier", "Ghost" };
        Fill(topPanel, ("RoleIcon", 2));

        GameObject health = Root("Health");
        BloodManager blood = scene.Add<BloodManager>(health);
        blood.bloodList = new List<GameObject>();
        blood.boomBloodList = new List<GameObject>();
        // Eight health icons, each with a hidden boom icon at the same index; Describe counts the
        // active ones out of 8.
        for (int i = 0; i < 8; i++)
        {
            blood.bloodList.Add(Child("blood" + i, health.transform));
            blood.boomBloodList.Add(Child("boom" + i, health.transform));
            blood.boomBloodList[i].SetActive(false);
        }

        // Activation wakes the managers, and DataManager's Awake creates haveGuns, so this must
        // come before the loop below.
        managers.SetActive(true);
        for (int i = 0; i < data.haveGuns.Length; i++)
        {
            // Copies gun i's name sprite from the select panel, so that panel's guns must have at
            // least haveGuns.Length entries (12).
            data.haveGuns[i].gunName = scene.Get<SelecetGunPanel>().guns[i].gunName;
        }
        top.SetActive(true);
        health.SetActive(true);

        // The main menu.
        DataManager.Instance.uiPanels.Add(EnumUIType.PanelMain);
        // PanelMain is pushed on the uiPanels stack and Underframe is not, so Describe treats
        // Underframe as an off-stack panel and lists its contents.
        UIManager.Instance.OpenUI(EnumUIType.PanelMain);
        UIManager.Instance.OpenUI(EnumUIType.Underframe);
        return scene;
    }

    public T Get<T>() where T : Component
    {
        // Throws KeyNotFoundException if no script of that type name was added.
        return (T)scripts[typeof(T).Name];
    }

    public static GameObject Panel(EnumUIType type)
    {
        return UIManager.Instance.GetUIObject(type);
    }

    public void Run(float seconds)
    {
        // Starting at half a frame makes the count seconds divided by FrameTime, rounded: for 0.2,
        // t takes 0.025, 0.075, 0.125 and 0.175, giving four frames, so float drift cannot add or
        // drop one.
        for (float t = FrameTime / 2; t < seconds; t += FrameTime)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    /// <summary>
    /// One player action, then AfterAction seconds of frames: open:Type, Panel/field, Panel/field[i],
    /// Panel.Method, Panel.Method(i), drag:Panel/field:dx, mouse, escape or wait:S. False when the
    /// object or panel it needs is not shown.
    /// </summary>
    public bool Act(string action)
    {
        bool shown = true;
        // Groups: 1 drag prefix, 2 script type name, 3 '/' for a field or '.' for a method, 4
        // member name, 5 index in brackets or parentheses, 6 signed dx. Example:
        // "drag:TurntablePanel/x:-40" gives TurntablePanel, '/', x and -40.
        Match m = Regex.Match(action, @"^(drag:)?(\w+)([/.])(\w+)(?:[\[(](\d+)[\])])?(?::(-?\d+))?$");
        if (action.StartsWith("open:"))
        {
            // Enum.Parse is case-sensitive and throws on a name that is not an EnumUIType.
            EnumUIType type = Enum.Parse<EnumUIType>(action.Substring(5));
            UIManager.Instance.OpenUI(type);
            DataManager.Instance.uiPanels.Add(type);
        }
        else if (action.StartsWith("wait:"))
        {
            // Invariant culture reads "0.5" the same way on any locale; wait returns without the
            // extra AfterAction frames.
            Run(float.Parse(action.Substring(5), CultureInfo.InvariantCulture));
            return true;
        }
        else if (action == "mouse")
        {
            EngineHost.PressMouseUp();
        }
        else if (action == "escape")
        {
            EngineHost.PressKey(KeyCode.Escape);
        }
        else if (m.Success)
        {
            // Group 2 must be a type name that Add registered, or the lookup throws.
            Component script = scripts[m.Groups[2].Value];
            int? index = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : (int?)null;
            if (m.Groups[3].Value == ".")
            {
                // The method runs only if the script's object and all its parents are active;
                // otherwise Act reports not shown but still runs frames.
                shown = script.gameObject.activeInHierarchy;
                if (shown)
                {
                    // Without an index the arguments are null, so the method must take no
                    // parameters; "TaskPanel.M(3)" passes the single int 3.
                    script.GetType().GetMethod(m.Groups[4].Value).Invoke(script, index == null ? null : new object[] { index.Value });
                }
            }
            else
            {
                object value = script.GetType().GetField(m.Groups[4].Value).GetValue(script);
                // With an index the field must be an array: "AchievementPanel/BtnAchieve[0]" gives
                // the first row's Button, whose object is Claim.
                value = index == null ? value : ((Array)value).GetValue(index.Value);
                // The value must be a GameObject or a Component; anything else fails the cast.
                GameObject go = value as GameObject ?? ((Component)value).gameObject;
                // A drag needs the :dx part or int.Parse throws; the drag is horizontal only, so
                // dx -40 becomes (-40, 0).
                shown = m.Groups[1].Success ? EngineHost.Drag(go, new Vector2(int.Parse(m.Groups[6].Value), 0)) : EngineHost.Click(go);
            }
        }
        else
        {
            // Unknown actions throw before any frames run.
            throw new ArgumentException("unknown action: " + action);
        }
        // Every action except wait runs these frames, including ones whose target was not shown.
        Run(AfterAction);
        return shown;
    }

    /// <summary>
    /// What the player sees: the panel stack (top last), the panels shown, gold and diamonds, the
    /// top bar's texts, the intact health icons, the loaded game scene if any, and the objects shown
    /// and the texts of the top panel and of shown panels off the stack.
    /// </summary>
    public string Describe(string action)
    {
        // This is DataManager's live list, so the report shows the stack exactly as the panels
        // left it.
        List<EnumUIType> stack = DataManager.Instance.uiPanels;
        StringBuilder text = new StringBuilder("> " + action + "\n");
        text.Append("  stack: " + string.Join(" > ", stack) + "\n");
        List<EnumUIType> shown = new List<EnumUIType>();
        foreach (EnumUIType type in Enum.GetValues(typeof(EnumUIType)))
        {
            // activeSelf is enough here because each panel is a root with no parent to hide it.
            if (Panel(type).activeSelf)
            {
                shown.Add(type);
            }
        }
        text.Append("  shown: " + string.Join(", ", shown) + "\n");
        text.Append("  gold: " + DataManager.Instance.GetGoldNum() + "  diamonds: " + DataManager.Instance.GetDiamondNum() + "\n");
        // With false, only Text components on active objects under the top bar are listed.
        Text[] bar = Get<TopPanel>().GetComponentsInChildren<Text>(false);
        text.Append("  top bar: " + string.Join("  ", Array.ConvertAll(bar, t => t.gameObject.name + ": " + t.text)) + "\n");
        text.Append("  health icons intact: " + Get<BloodManager>().bloodList.FindAll(b => b.activeSelf).Count + " of 8\n");
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // The report names any active scene other than Menu, such as one loaded through
        // LevelManager.
        if (sceneName != "Menu")
        {
            text.Append("  scene loaded: " + sceneName + "\n");
        }
        foreach (EnumUIType type in shown)
        {
            // && binds tighter than ||, so detail is given for the top of the stack and for any
            // shown panel not on it. With stack PanelMain > ChoiceLevelPanel and Underframe shown,
            // ChoiceLevelPanel and Underframe are detailed and PanelMain is not.
            if (stack.Count > 0 && type == stack[stack.Count - 1] || !stack.Contains(type))
            {
                List<string> objects = new List<string>();
                // Only direct children are listed, so deeper objects show up only through their
                // Text below.
                foreach (Transform child in Panel(type).transform)
                {
                    if (child.gameObject.activeSelf)
                    {
                        objects.Add(child.gameObject.name);
                    }
                }
                text.Append("    " + type + " shows: " + string.Join(", ", objects) + "\n");
                foreach (Text t in Panel(type).transform.GetComponentsInChildren<Text>(false))
                {
                    // Only the immediate parent is prefixed: the Index text of the first
                    // achievement row prints as AchievementPanel/Achievement1/Index, dropping
                    // achevingGrid.
                    string path = t.transform.parent == Panel(type).transform ? "" : t.transform.parent.gameObject.name + "/";
                    text.Append("    " + type + "/" + path + t.gameObject.name + ": " + t.text + "\n");
                }
            }
        }
        return text.ToString();
    }

    private T Add<T>(GameObject go) where T : Component, new()
    {
        T script = go.AddComponent<T>();
        // One entry per type name; adding a second script of the same type replaces the first in
        // scripts.
        scripts[typeof(T).Name] = script;
        return script;
    }

    private void BuildChoiceLevel()
    {
        GameObject panel = Panel(EnumUIType.ChoiceLevelPanel);
        ChoiceLevelPanel choice = Add<ChoiceLevelPanel>(panel);
        // ChaFirstPoint must hold ascending chapter starts whose first value is 0 or less;
        // otherwise FindLastIndex gives -1 for stage 0 and parts[-1] throws.
        int[] chapterStarts = choice.ChaFirstPoint;
        choice.parts = new GameObject[4];
        choice.ordinaryImage = new GameObject[4];
        choice.endlessImage = new GameObject[4];
        choice.rewardImage = new GameObject[4];
        for (int c = 0; c < 4; c++)
        {
            choice.parts[c] = Child("Chapter" + (c + 1), panel.transform);
            // Chapters start hidden; ChoiceLevelPanel decides which one to show.
            choice.parts[c].SetActive(false);
            choice.ordinaryImage[c] = ModeImage("Ordinary", c, panel);
            choice.endlessImage[c] = ModeImage("Endless", c, panel);
            choice.rewardImage[c] = ModeImage("Reward", c, panel);
        }
        // Stages 0..25 in chapters of 6, 7, 6, 7; 26..29 are the reward stages, one a chapter.
        choice.chapterBtns = new Button[30];
        for (int i = 0; i < 30; i++)
        {
            // Reward stages map straight to chapters (26 to 0, 29 to 3). With starts 0, 6, 13, 19,
            // stage 12 finds 6 at index 1, so it falls in chapter 2.
            int part = i >= 26 ? i - 26 : Array.FindLastIndex(chapterStarts, s => s <= i);
            GameObject stage = Child("Stage" + (i + 1), choice.parts[part].transform);
            Child("Arrow", stage.transform).SetActive(false);
            choice.chapterBtns[i] = stage.AddComponent<Button>();
            LevelInfo info = stage.AddComponent<LevelInfo>();
            info.part = part;
            info.line = Child("Line", stage.transform);
            info.line.SetActive(false);
            info.gunLv1 = part + 1;
            info.gunLv2 = part + 1;
            info.levelInfo = i >= 26 ? "Reward stage of chapter " + (part + 1) : "Stage " + (i + 1) + " of chapter " + (part + 1);
            // The minimum award grows with the chapter: chapter 3 gives 300.
            info.awardNum = 100 * (part + 1);
        }
        // Runs after the arrays above are set, so Fill keeps them and builds only the remaining
        // fields.
        Fill(choice, ("indexObjs", 4), ("LockChenkPoint", 3), ("Endlesslock", 3));
        // The warning holds its message and its proceed and exit buttons.
        Child("Message", choice.wanning.transform).AddComponent<Text>().text = "Your guns are below this stage's level";
        // Fill created proceed and exit under the panel; moving them under wanning makes them show
        // and hide with the warning.
        choice.proceed.transform.parent = choice.wanning.transform;
        choice.exit.transform.parent = choice.wanning.transform;
        for (int c = 0; c < 3; c++)
        {
            // Fill created these GameObjects hidden; showing all three makes the later chapters
            // and endless modes start locked.
            choice.LockChenkPoint[c].SetActive(true);
            choice.Endlesslock[c].SetActive(true);
        }
    }

    /// <summary>
    /// Makes a button object such as EndlessBtn2 holding a hidden image; only the image is returned
    /// and stored.
    /// </summary>
    private static GameObject ModeImage(string mode, int chapter, GameObject panel)
    {
        GameObject button = Child(mode + "Btn" + (chapter + 1), panel.transform);
        button.AddComponent<Button>();
        GameObject image = Child(mode + "Image", button.transform);
        image.SetActive(false);
        return image;
    }

    private void BuildSelectGun()
    {
        SelecetGunPanel select = Add<SelecetGunPanel>(Panel(EnumUIType.SelectGunPanel));
        for (int i = 0; i < select.guns.Length; i++)
        {
            // The guns array length comes from SelecetGunPanel itself; each entry gets its index
            // as gunId and fresh sprites.
            select.guns[i] = new SelecetGunPanel.ShowGun { gunId = i, gunSprite = new Sprite(), gunName = new Sprite() };
        }
        Fill(select, ("role", 2));
        // Fill made each role a Transform on an active child, and each gets a Renderer here.
        foreach (Transform role in select.role)
        {
            role.gameObject.AddComponent<Renderer>();
        }
    }

    private void BuildAchievement()
    {
        AchievementPanel achievement = Add<AchievementPanel>(Panel(EnumUIType.AchievementPanel));
        achievement.achevingGrid = Child("achevingGrid", achievement.transform).transform;
        achievement.Achievingitems = new GameObject[22];
        achievement.IndexAchieving = new Text[22];
        achievement.TargetTxt = new Text[22];
        achievement.AchieveTxt = new Text[22];
        achievement.BtnAchieve = new Button[22];
        // 22 rows, one for each target list in DataManager.AchievementItems.
        for (int i = 0; i < 22; i++)
        {
            GameObject row = Child("Achievement" + (i + 1), achievement.achevingGrid);
            achievement.Achievingitems[i] = row;
            achievement.IndexAchieving[i] = Child("Index", row.transform).AddComponent<Text>();
            achievement.TargetTxt[i] = Child("Target", row.transform).AddComponent<Text>();
            achievement.AchieveTxt[i] = Child("Progress", row.transform).AddComponent<Text>();
            GameObject claim = Child("Claim", row.transform);
            achievement.BtnAchieve[i] = claim.AddComponent<Button>();
            claim.AddComponent<Image>();
        }
        Fill(achievement);
    }

    private void BuildTask()
    {
        TaskPanel task = Add<TaskPanel>(Panel(EnumUIType.TaskPanel));
        task.GridTask = Child("GridTask", task.transform).transform;
        task.DailyTask = new GameObject[11];
        task.TaskNumber = new Text[11];
        for (int id = 0; id < 11; id++)
        {
            task.DailyTask[id] = Child("Task" + (id + 1), task.GridTask);
            // Tasks start hidden; TaskPanel decides which ones to show.
            task.DailyTask[id].SetActive(false);
            task.TaskNumber[id] = Child("Number", task.DailyTask[id].transform).AddComponent<Text>();
        }
        // The tasks with a target and progress: ids 0, 3, 4, 5, 9 and 10.
        int[] counted = new int[] { 0, 3, 4, 5, 9, 10 };
        task.TXTMission = new Text[6];
        task.TXTCompleteMission = new Text[6];
        for (int k = 0; k < 6; k++)
        {
            // Target texts follow counted: k = 2 puts TXTMission[2] on task id 4, the object named
            // Task5.
            task.TXTMission[k] = Child("Target", task.DailyTask[counted[k]].transform).AddComponent<Text>();
            task.TXTCompleteMission[k] = Child("Done", task.DailyTask[counted[k]].transform).AddComponent<Text>();
        }
        // Task id 5 (object Task6) also carries the stage and minutes texts.
        task.RandomPoint = Child("Stage", task.DailyTask[5].transform).AddComponent<Text>();
        task.pointTimes = Child("Minutes", task.DailyTask[5].transform).AddComponent<Text>();
        Fill(task);
    }

    /// <summary>
    /// Gives every unset public field of a Unity type a new object named after it, a child of the
    /// script's object (GameObjects and guide steps start hidden), and each listed array its length.
    /// </summary>
    private static void Fill(Component script, params (string field, int length)[] arrays)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skipping non-null values keeps fields set before Fill; value-type fields box to
            // non-null, so numbers and bools are never touched.
            if (f.GetValue(script) != null)
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                // An array field missing from the list matches the default entry and gets length
                // 0.
                int length = Array.Find(arrays, a => a.field == f.Name).length;
                Array items = Array.CreateInstance(f.FieldType.GetElementType(), length);
                for (int i = 0; i < length; i++)
                {
                    // Elements are named after the field plus their index, e.g. getGiftBtns0 to
                    // getGiftBtns6.
                    items.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, script.transform), i);
                }
                f.SetValue(script, items);
            }
            else
            {
                f.SetValue(script, Make(f.FieldType, f.Name, script.transform));
            }
        }
    }

    private static object Make(Type type, string name, Transform parent)
    {
        // Asset types are created bare, with no object in the scene.
        if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(AudioClip))
        {
            return Activator.CreateInstance(type);
        }
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            // Fields of any other type, such as strings, are set to null.
            return null;
        }
        GameObject go = Child(name, parent);
        // GameObject fields and guide steps start hidden; components of other types sit on active
        // objects.
        go.SetActive(type != typeof(GameObject) && type != typeof(TeachStep));
        if (type == typeof(GameObject))
        {
            return go;
        }
        // A Transform-typed field gets the new object's own transform rather than an added
        // component.
        return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
    }

    private static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        // Inactive, so components added to it do not wake until it is activated.
        go.SetActive(false);
        return go;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // The new object stays active itself, so it shows whenever its parent does.
        go.transform.parent = parent;
        return go;
    }
}
