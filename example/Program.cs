// The host example: the part of the engine's player that loads the game's three scenes as their
// scene files would hold them (objects, serialized fields and buttons' OnClick; no art, blank
// placeholders), takes the player's typed commands and shows the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by hand in place of a scene file, then turns each input line into a click, a
/// text entry, a run of frames or a printed view of the scene.
/// </summary>
public static class Program
{
    /// <summary>Reads `click NAME`, `type TEXT`, `wait SECONDS` and `look`, one a line, until the end of
    /// input or until the game quits.</summary>
    public static void Main()
    {
        Engine.RegisterScene(0, MainMenu);
        Engine.RegisterScene(1, LevelSelect);
        Engine.RegisterScene(2, LevelScene);
        SceneManager.LoadScene(0);
        // LoadScene only sets Engine.loading. This first Frame's opening EndFrame builds scene 0
        // and runs its Awakes, and the same frame then runs Start and Update, so the menu is live
        // before any command is read.
        Engine.Frame();
        string line;
        // Engine.quit is tested before reading, so once Exit calls Application.Quit no further
        // line is read, not even a pending look.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Only the first space splits: "type x + 1" keeps "x + 1" whole, and a bare command
            // gets an empty argument.
            string[] words = line.Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    Click(argument);
                    // Scene loads and Destroys asked for by the click wait for an EndFrame. This
                    // Frame runs one first, so the next command sees their result.
                    Engine.Frame();
                    break;
                case "type":
                    Type(argument);
                    Engine.Frame();
                    break;
                case "wait":
                    // One frame per 1/60 s, rounded: "wait 2.9" runs 174 frames and "wait 0.5"
                    // runs 30. The loop stops early once the game quits.
                    for (int i = 0; i < Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * 60) && !Engine.quit; i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "look":
                    // Printing runs no frame, so two looks in a row show the same state.
                    Look();
                    break;
                default:
                    Console.WriteLine("commands: click NAME, type TEXT, wait SECONDS, look");
                    break;
            }
        }
    }

    private static GameObject Find(string name)
    {
        // Only active objects count. This is what tells apart the two buttons named Back in the
        // menu scene: only the one under the shown panel is found.
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>Presses the active button of that name; a locked one does nothing.</summary>
    private static void Click(string name)
    {
        // A missing object and an object without a Button both end up null here.
        Button button = Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no button " + name);
        }
        else if (!button.interactable)
        {
            Console.WriteLine(name + " is locked");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>TextMeshPro's input field ends its text with a zero-width space.</summary>
    private static void Type(string text)
    {
        TextMeshProUGUI field = Find("Function")?.GetComponent<TextMeshProUGUI>();
        if (field == null)
        {
            Console.WriteLine("no formula field");
        }
        else
        {
            // The text goes straight into the field the scripts read. An empty argument leaves
            // only the zero-width space, which is the field's starting text in LevelScene.
            field.text = text + "\u200B";
        }
    }

    private static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        // Roots are walked in creation order and Print recurses into children, so the output is
        // the scene tree, depth first.
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
        {
            Print(root, "");
        }
    }

    /// <summary>One line an active object, its children indented under it.</summary>
    private static void Print(GameObject o, string indent)
    {
        // Returning before the child loop hides the whole subtree of an inactive object.
        if (!o.activeSelf)
        {
            return;
        }
        string line = indent + o.name;
        if (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
        {
            // Newlines are escaped so that each object stays on one output line.
            line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        }
        if (o.GetComponent<Slider>() is Slider slider)
        {
            line += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
        }
        // The comparison with false holds only when a Button exists and is not interactable;
        // without a Button the result is null and nothing is added.
        if (o.GetComponent<Button>()?.interactable == false)
        {
            line += " locked";
        }
        if (o.GetComponent<TrailRenderer>() is TrailRenderer trail)
        {
            line += " trail " + trail.positionCount;
        }
        if (o.GetComponent<Image>() is Image image)
        {
            line += " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        }
        if (o.GetComponent<Canvas>() is Canvas canvas)
        {
            line += " sorting " + canvas.sortingOrder;
        }
        Console.WriteLine(line);
        // Children are found by scanning every object for this parent, so siblings print in
        // creation order.
        foreach (GameObject child in Engine.Objects.Where(c => c.transform.parent == o.transform))
        {
            Print(child, indent + "  ");
        }
    }

    private static GameObject Make(string name, GameObject parent, params System.Type[] types)
    {
        GameObject o = new GameObject(name, types);
        // A null parent leaves the object a root.
        o.transform.parent = parent?.transform;
        return o;
    }

    private static GameObject Hide(GameObject o)
    {
        // The object stays in Engine.Objects while hidden, so scripts given it can show it later.
        // Returning it lets a call wrap Make.
        o.SetActive(false);
        return o;
    }

    /// <summary>Adds T where the object lacks it and sets its serialized fields, private ones too, as
    /// the engine's serializer does.</summary>
    private static T Wire<T>(GameObject o, params (string field, object value)[] fields) where T : Component
    {
        // An existing component is reused, so several Wire calls on one object share it. Fields
        // are set before the next Wake, so Awake already sees them. Field names must match the
        // script's own field names exactly.
        T component = o.GetComponent<T>() ?? (T)o.AddComponent(typeof(T));
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    /// <summary>A button whose OnClick calls a method of the script T on it.</summary>
    private static GameObject MakeButton<T>(string name, GameObject parent, Action<T> onClick, params (string, object)[] fields) where T : Component
    {
        GameObject o = Make(name, parent, typeof(Button));
        T script = Wire<T>(o, fields);
        // The lambda captures this button's own script instance.
        o.GetComponent<Button>().onClick.AddListener(() => onClick(script));
        return o;
    }

    private static void MakeCamera()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        // Camera.main looks the camera up by this tag.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    private static void MainMenu()
    {
        MakeCamera();
        GameObject menu = Make("MainMenuEmpty", null);
        GameObject help = Hide(Make("HelpEmpty", null));
        GameObject about = Hide(Make("AboutEmpty", null));
        // Help, About and both Backs each get all three panels, under field names equal to the
        // object names.
        var panels = new (string, object)[] { ("MainMenuEmpty", menu), ("HelpEmpty", help), ("AboutEmpty", about) };
        MakeButton<StartButton>("Start", menu, s => s.OpenScene(1));
        MakeButton<HelpButton>("Help", menu, s => s.ShowHelp(), panels);
        MakeButton<AboutButton>("About", menu, s => s.ShowAbout(), panels);
        MakeButton<ExitButton>("Exit", menu, s => s.CloseGame());
        MakeButton<BackButton>("Back", help, s => s.GoBack(), panels);
        // This has the same name as the Back above; Find tells them apart by which panel is
        // active.
        MakeButton<BackButton>("Back", about, s => s.GoBack(), panels);
        GameObject background = Make("Background", null);
        // Icon1 to Icon4, all hidden, each with a RectTransform as its transform and an Image
        // whose alpha look prints.
        GameObject[] icons = Enumerable.Range(1, 4)
            .Select(i => Hide(Make("Icon" + i, background, typeof(RectTransform), typeof(Image)))).ToArray();
        Wire<BGAnimation>(background, ("icons", icons));
        GameObject music = Make("Music", null);
        music.tag = "music";
        Wire<DontKill>(music);
        GameObject ads = Make("Ads", null);
        ads.tag = "ad";
        Wire<InitAds>(ads);
        // InitAds and DontKillAd share one object.
        Wire<DontKillAd>(ads);
    }

    private static void LevelSelect()
    {
        MakeCamera();
        GameObject levels = Make("Levels", null);
        // Buttons are named "1" to "100", each with a Text child. n is captured per button, so
        // button 7 calls OpenLevel(7).
        GameObject[] buttons = Enumerable.Range(1, 100).Select(n =>
        {
            GameObject button = MakeButton<LevelButton>(n.ToString(), levels, s => s.OpenLevel(n));
            Make("Text", button, typeof(TextMeshProUGUI));
            return button;
        }).ToArray();
        // InitLevelButtons gets the array in level order, with index 0 for level 1.
        Wire<InitLevelButtons>(levels, ("buttons", buttons));
        MakeButton<BackToMain>("Back", null, s => s.GoBackToMain());
    }

    private static void LevelScene()
    {
        MakeCamera();
        GameObject canvas = Make("Canvas", null, typeof(Canvas));
        canvas.GetComponent<Canvas>().sortingOrder = 1;
        GameObject header = Make("LevelHeader", canvas, typeof(TextMeshProUGUI));
        GameObject function = Make("Function", canvas, typeof(TextMeshProUGUI));
        // The field starts as just the zero-width space, the same as an empty typed formula.
        function.GetComponent<TextMeshProUGUI>().text = "\u200B";
        GameObject percent = Make("LevelPercent", canvas, typeof(Slider));
        GameObject progressText = Make("ProgressText", percent, typeof(TextMeshProUGUI));
        progressText.GetComponent<TextMeshProUGUI>().text = "0%";
        GameObject modal = Hide(Make("Modal", canvas));
        Make("Text", modal, typeof(TextMeshProUGUI));
        // The OK button's OnClick entries hide the modal and show the level's own UI.
        Make("OK", modal, typeof(Button)).GetComponent<Button>().onClick.AddListener(() =>
        {
            modal.SetActive(false);
            header.SetActive(true);
            function.SetActive(true);
            percent.SetActive(true);
        });
        // The first three balls go to InitLevel; UserBall goes to PlotHandler and Clear.
        GameObject[] balls = new[] { "GraphBall", "XAxisBall", "YAxisBall", "UserBall" }.Select(name =>
        {
            GameObject ball = Make(name, null, typeof(TrailRenderer), typeof(SpriteRenderer));
            // With an infinite time, Record never removes a point for age.
            ball.GetComponent<TrailRenderer>().time = Mathf.Infinity;
            ball.GetComponent<SpriteRenderer>().sprite = new Sprite();
            return ball;
        }).ToArray();
        GameObject particle = Hide(Make("Particle", null));
        GameObject level = Make("Level", null);
        // Each name is matched by reflection against InitLevel's own fields.
        Wire<InitLevel>(level, ("levelHeader", header), ("graphBall", balls[0]), ("xAxisBall", balls[1]), ("yAxisBall", balls[2]),
            ("functionPlaceholder", function), ("levelPercent", percent), ("modal", modal), ("canvas", canvas));
        LevelProgress progress = Wire<LevelProgress>(level, ("slider", percent), ("progressText", progressText));
        // Stands in for the slider's OnValueChanged entry; the stub fires it only when the value
        // actually changes.
        percent.GetComponent<Slider>().onValueChanged.AddListener(value => progress.UpdateProgressText());
        // PlotHandler reads the formula from Function and draws with UserBall.
        MakeButton<PlotHandler>("Plot", canvas, s => s.Plot(),
            ("inputText", function), ("graphBall", balls[3]), ("progressBar", percent), ("particle", particle));
        // Clear gets the same UserBall that PlotHandler draws with.
        MakeButton<Clear>("Clear", canvas, s => s.ClearUserGraph(), ("graphBall", balls[3]));
        MakeButton<Back>("Back", canvas, s => s.BackToLevelSelect());
    }
}
