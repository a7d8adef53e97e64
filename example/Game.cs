using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start of the game: it does the host's part. It builds the scenes in code, in build order, runs their frames,
// takes typed commands one a line and prints what the screen shows as text.
public static class Game
{
    /// <summary>
    /// Each frame advances Time.time by this much, so a coroutine waiting on WaitForSeconds(1)
    /// resumes ten frames later.
    /// </summary>
    public const float TimeStep = 0.1f;
    /// <summary>
    /// These are whole-line commands that are queued as key presses. Screen also indexes this array
    /// with the mouse's direction, so direction 0 reads as Right, 1 as Down, 2 as Left and 3 as Up.
    /// </summary>
    static readonly string[] keys = { "Right", "Down", "Left", "Up", "Space", "Cancel" };
    /// <summary>
    /// Maps each fire clone to the time it was first seen and the time one step after it was last
    /// seen. Run clears it at its start, so it covers only the frames of the latest command.
    /// </summary>
    public static readonly Dictionary<GameObject, (float from, float to)> fires = new Dictionary<GameObject, (float, float)>();

    /// <summary>
    /// A level layout in tile coordinates, which BuildLevel turns into a scene. Unset fields keep
    /// their defaults, so the mouse starts at (0, 0) in both levels below.
    /// </summary>
    public class Level
    {
        public int width;
        public int height;
        public Vector2Int mouse;
        public Vector2Int cheese;
        /// <summary>
        /// Each type must be a key of kinds, because BuildLevel looks up its name, effect and
        /// description there.
        /// </summary>
        public List<(Type type, Vector2Int position)> fungi = new List<(Type, Vector2Int)>();
        public List<(Type type, Vector2Int position)> traps = new List<(Type, Vector2Int)>();
        public List<Vector2Int> verticalWood = new List<Vector2Int>();
        public List<Vector2Int> horizontalStone = new List<Vector2Int>();
    }

    public static readonly Level level1 = new Level
    {
        width = 8,
        height = 6,
        cheese = new Vector2Int(7, 0),
        fungi = { (typeof(FireFungiScript), new Vector2Int(1, 0)), (typeof(FlyingFungiScript), new Vector2Int(2, 0)), (typeof(InvisibleFungiScript), new Vector2Int(3, 0)) },
        traps = { (typeof(PuffballScript), new Vector2Int(5, 0)), (typeof(TrifidusScript), new Vector2Int(5, 2)) },
        verticalWood = { new Vector2Int(3, 0) },
        horizontalStone = { new Vector2Int(1, 0) },
    };

    public static readonly Level level2 = new Level
    {
        width = 4,
        height = 3,
        cheese = new Vector2Int(3, 0),
        fungi = { (typeof(InvisibleFungiScript), new Vector2Int(1, 0)) },
        traps = { (typeof(TrifidusScript), new Vector2Int(2, 1)) },
    };

    /// <summary>
    /// BuildLevel deconstructs each tuple into the fungus's effect, fungiName and fungiDescription,
    /// in that order. The name also becomes the object's name, for example "Fire fungus".
    /// </summary>
    static readonly Dictionary<Type, (FungiManagerScript.FungiEffect effect, string name, string description)> kinds = new()
    {
        [typeof(FireFungiScript)] = (FungiManagerScript.FungiEffect.FireDeamon, "Fire fungus", "Burns the wooden wall in your way."),
        [typeof(FlyingFungiScript)] = (FungiManagerScript.FungiEffect.Flying, "Flying fungus", "Flies you safely over a Puffball."),
        [typeof(InvisibleFungiScript)] = (FungiManagerScript.FungiEffect.Invisible, "Invisible fungus", "Hides you from a Trifidus."),
    };

    /// <summary>
    /// Echoes each command after "&gt; " and then its result. The loop ends at end of input or once
    /// Application.Quit has set Engine.quit.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line + "\n" + Command(line.Trim()));
        }
    }

    /// <summary>
    /// The list order is the build order that SceneManager.LoadScene(int) indexes: 0 is the menu, 1
    /// and 2 are the levels and 3 is the end scene. Engine.Start destroys every object and loads
    /// scene 0, and Run then lets its Awake and Start calls finish.
    /// </summary>
    public static void Start()
    {
        Engine.Start(new List<(string, Action)>
        {
            ("MainMenu", MainMenu),
            ("Level1", () => BuildLevel(level1)),
            ("Level2", () => BuildLevel(level2)),
            ("EndScene", EndScene),
        });
        Run();
    }

    /// <summary>
    /// The line is split once, at the first space, so "click Level 1" gives the verb "click" and
    /// the target "Level 1". Key names must match the whole line. An unknown command returns
    /// without running a frame. A click on a disabled button still runs frames and returns the
    /// screen.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2);
        // When several active objects share a name, the first one created wins, because
        // Engine.objects keeps creation order.
        GameObject target = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == words.Last());
        if (keys.Contains(line))
        {
            Engine.Press(line);
        }
        else if (words[0] == "click" && target?.GetComponent<Button>() != null)
        {
            if (target.GetComponent<Button>().interactable)
            {
                target.GetComponent<Button>().onClick();
            }
        }
        else if (words[0] == "enter" && target?.GetComponent<InventoryButtonScript>() != null)
        {
            target.GetComponent<InventoryButtonScript>().ShowPanel();
        }
        else if (words[0] == "leave" && target?.GetComponent<InventoryButtonScript>() != null)
        {
            target.GetComponent<InventoryButtonScript>().HidePanel();
        }
        else
        {
            return "Unknown command: " + line;
        }
        // Run goes first so that the screen shows the state after the command. Run's text is empty
        // unless a level closed, in which case the level's last board comes before the new scene.
        return Run() + Screen();
    }

    // Runs frames until the game is idle; returns the last screen of a level that the mouse died in or won.
    static string Run()
    {
        string closed = string.Empty;
        fires.Clear();
        // A do-while runs at least one frame even when idle. That frame is where Update reads a
        // key queued by Command, before Engine clears it.
        do
        {
            // States compare by enum order, so Death and every later state count as ending. The
            // board is captured before the frame because a scene load at the end of the frame
            // destroys root objects.
            bool ending = BackroundScript.instance != null && PlayerManagerScript.instance.mouse.currentState >= MouseScript.MouseState.Death;
            string before = ending ? Screen() : null;
            Engine.Frame(TimeStep);
            // Object's == treats a destroyed object as null, so this detects that the level was
            // unloaded during this frame.
            if (before != null && BackroundScript.instance == null)
            {
                closed = before + "\n";
            }
            foreach (GameObject fire in Engine.objects.Where(o => o.name == "Fire(Clone)"))
            {
                // Times are read after the frame. A fire first seen at 2.0 and last seen at 2.5 is
                // stored as (2.0, 2.6) and printed as 0.6 s.
                fires[fire] = (fires.TryGetValue(fire, out var seen) ? seen.from : Time.time, Time.time + TimeStep);
            }
        }
        while (Engine.Busy && !Engine.quit);
        return closed;
    }

    /// <summary>
    /// A null parent makes a root object, which the next scene load destroys unless
    /// DontDestroyOnLoad marked it.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// Engine.Prefab takes the object out of Engine.objects, so it gets no frames, survives scene
    /// loads and is never found by Command or Screen. A sprite is set only when a SpriteRenderer is
    /// present.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = Engine.Prefab(new GameObject(name, components));
        prefab.GetComponent<SpriteRenderer>()?.sprite = new Sprite { name = name };
        return prefab;
    }

    static Button Button(Transform parent, string name, Action onClick, params Type[] components)
    {
        Button button = Make(name, parent, components.Append(typeof(Button)).ToArray()).GetComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static void MainMenu()
    {
        Make("Singleton", null, typeof(Singleton)).GetComponent<Singleton>().maxLevel = 2;
        MainMenuScript menu = Make("Canvas", null, typeof(MainMenuScript)).GetComponent<MainMenuScript>();
        menu.mainMenu = Make("Main menu", menu.transform);
        menu.levelsSelection = Make("Levels selection", menu.transform);
        Button(menu.mainMenu.transform, "Play", () => menu.OnPlayButtonClick());
        Button(menu.mainMenu.transform, "Levels", menu.OnLevelsButtonClick);
        Button(menu.mainMenu.transform, "Quit", menu.OnQuitButtonClick);
        Button(menu.levelsSelection.transform, "Level 1", () => menu.OnPlayButtonClick(1));
        Button(menu.levelsSelection.transform, "Level 2", () => menu.OnPlayButtonClick(2));
        Button(menu.levelsSelection.transform, "Back", menu.OnBackButtonClick);
    }

    static void EndScene()
    {
        EndSceneScript end = Make("Canvas", null, typeof(EndSceneScript)).GetComponent<EndSceneScript>();
        end.nextButton = Button(end.transform, "Next", end.OnNextButtonClick);
        Button(end.transform, "Back", end.OnBackButtonClick);
    }

    /// <summary>
    /// Engine sends Awake, Start and Update in creation order. So within each frame, the objects
    /// built here receive each message in this order: background, obstacles, mouse and cheese,
    /// fungi, traps, canvas.
    /// </summary>
    static void BuildLevel(Level level)
    {
        Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        BackroundScript background = Make("Background", null, typeof(BackroundScript)).GetComponent<BackroundScript>();
        background.width = level.width;
        background.height = level.height;
        background.size = 14;
        background.tilePrefab = Prefab("Tile", typeof(TileScript));

        ObstacleManagerScript obstacles = Make("ObstacleManager", null, typeof(ObstacleManagerScript)).GetComponent<ObstacleManagerScript>();
        obstacles.woodPrefab = Prefab("Wood", typeof(ObstacleScript), typeof(SpriteRenderer));
        obstacles.stonePrefab = Prefab("Stone", typeof(ObstacleScript), typeof(SpriteRenderer));
        obstacles.verticalWoodObstaclePositions = level.verticalWood;
        obstacles.horizontalStoneObstaclePositions = level.horizontalStone;

        Transform players = Make("PlayerManager", null, typeof(PlayerManagerScript)).transform;
        MouseScript mouse = Make("Mouse", players, typeof(MouseScript), typeof(SpriteRenderer), typeof(Animator)).GetComponent<MouseScript>();
        mouse.startPosition = level.mouse;
        mouse.moveAnimator = mouse.GetComponent<Animator>();
        Make("Cheese", players, typeof(CheeseScript), typeof(SpriteRenderer)).GetComponent<CheeseScript>().startPosition = level.cheese;

        Transform fungis = Make("FungiManager", null, typeof(FungiManagerScript)).transform;
        foreach ((Type type, Vector2Int position) in level.fungi)
        {
            FungiScript fungi = Make(kinds[type].name, fungis, type, typeof(SpriteRenderer)).GetComponent<FungiScript>();
            (fungi.effect, fungi.fungiName, fungi.fungiDescription) = kinds[type];
            fungi.startPosition = position;
            fungi.GetComponent<SpriteRenderer>().sprite = new Sprite { name = fungi.fungiName };
            // Any clone of this Fire prefab is named "Fire(Clone)", which is the name Run tracks
            // in fires.
            if (fungi is FireFungiScript fire)
            {
                fire.shadowPrefab = Prefab("Shadow", typeof(ShadowScript), typeof(SpriteRenderer));
                fire.firePrefab = Prefab("Fire", typeof(SpriteRenderer));
            }
            if (fungi is FlyingFungiScript flying)
            {
                // Clones such as "Red flash(Clone)" count toward Screen's flashes. The prefabs
                // themselves are outside Engine.objects and are not counted.
                flying.redFlashPrefab = Prefab("Red flash", typeof(SpriteRenderer));
                flying.greenFlashPrefab = Prefab("Green flash", typeof(SpriteRenderer));
                flying.blueFlashPrefab = Prefab("Blue flash", typeof(SpriteRenderer));
            }
        }

        Transform traps = Make("TrapManager", null, typeof(TrapManagerScript)).transform;
        foreach ((Type type, Vector2Int position) in level.traps)
        {
            TrapScript trap = Make(type.Name.Replace("Script", ""), traps, type, typeof(SpriteRenderer), typeof(Animator)).GetComponent<TrapScript>();
            trap.startPosition = position;
            (trap as PuffballScript)?.puffAnimator = trap.GetComponent<Animator>();
            (trap as TrifidusScript)?.PoisonAnimator = trap.GetComponent<Animator>();
        }

        CanvasGameScript canvas = Make("Canvas", null, typeof(CanvasGameScript)).GetComponent<CanvasGameScript>();
        Button(canvas.transform, "Reload", canvas.OnReloadClick);
        Button(canvas.transform, "Menu", canvas.OnCancelClick);
        // Builds "Slot 1" to "Slot 3" in list order. Each slot starts disabled, with its info
        // panel hidden until the enter command calls ShowPanel.
        for (int i = 1; i <= 3; i++)
        {
            Button button = Button(canvas.transform, "Slot " + i, null, typeof(InventoryButtonScript), typeof(Image));
            InventoryButtonScript slot = button.GetComponent<InventoryButtonScript>();
            // onClick is set here, after Make, because ActivateFungi belongs to the slot component
            // that Make has just added.
            button.onClick = slot.ActivateFungi;
            button.interactable = false;
            slot.infoPanel = Make("Info panel", slot.transform, typeof(Image)).GetComponent<Image>();
            slot.infoPanel.gameObject.SetActive(false);
            slot.nameText = Make("Name", slot.infoPanel.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            slot.descriptionText = Make("Description", slot.infoPanel.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            canvas.inventoryButtonScripts.Add(slot);
        }
    }

    /// <summary>
    /// Outside a level, Screen lists only the scene name and the active buttons, with " (disabled)"
    /// after non-interactable ones. Inside a level it adds lines for the mouse, the board, walls,
    /// inventory, open info panels, counts, fires and animator parameters.
    /// </summary>
    public static string Screen()
    {
        if (Engine.quit)
        {
            return "The game has quit.";
        }
        List<string> lines = new List<string> { SceneManager.GetActiveScene().name };
        lines.Add("Buttons: " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null)
            .Select(o => o.name + (o.GetComponent<Button>().interactable ? "" : " (disabled)"))));
        if (BackroundScript.instance == null)
        {
            return string.Join("\n", lines);
        }
        MouseScript mouse = PlayerManagerScript.instance.mouse;
        lines.Add($"Mouse {Where(mouse.tile)} facing {keys[mouse.direction]}, {mouse.currentState}, effect {(mouse.affectedByFungi == null ? "none" : mouse.affectedByFungi.effect)}, "
            + $"alpha {mouse.GetComponent<SpriteRenderer>().color.a:0.0}, moves {PlayerManagerScript.instance.moveCount}; cheese {Where(PlayerManagerScript.instance.cheese.tile)}");
        // Lists only fungi still in the Collectable state, then every trap under its object name.
        lines.Add("On the board: " + string.Join(", ", FungiManagerScript.instance.fungis.Where(f => f.state == FungiManagerScript.FungiState.Collectable)
            .Select(f => f.fungiName + " " + Where(f.tile)).Concat(TrapManagerScript.instance.traps.Select(t => t.gameObject.name + " " + Where(t.tile)))));
        lines.Add("Walls: " + string.Join(", ", ObstacleManagerScript.instance.obstacles.Select(o => $"{o.material} {o.type} {o.position}")));
        lines.Add("Inventory: " + string.Join(", ", CanvasGameScript.instance.inventoryButtonScripts.Select(b => b.fungi == null ? "empty" : b.fungi.fungiName)));
        foreach (InventoryButtonScript slot in CanvasGameScript.instance.inventoryButtonScripts.Where(b => b.infoPanel.gameObject.activeSelf))
        {
            lines.Add($"Info: {slot.nameText.text}: {slot.descriptionText.text}");
        }
        lines.Add($"Shadows {FungiManagerScript.instance.shadows.Count}, flashes {Engine.objects.Count(o => o.name.Contains("flash"))}, "
            + $"camera {Camera.main.transform.position}");
        foreach (KeyValuePair<GameObject, (float from, float to)> fire in fires)
        {
            lines.Add($"Fire shown at {fire.Key.transform.position} for {fire.Value.to - fire.Value.from:0.0} s");
        }
        // Lists only objects whose Animator has at least one parameter set, shown as name=value
        // pairs.
        lines.Add("Animators: " + string.Join("; ", Engine.objects.Where(o => o.GetComponent<Animator>()?.parameters.Count > 0)
            .Select(o => o.name + " " + string.Join(" ", o.GetComponent<Animator>().parameters.Select(p => p.Key + "=" + p.Value)))));
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Scans x outer and y inner, comparing with Object's ==, and returns the first match. On a 4
    /// by 3 board that is at most 12 checks. Returns "?" when no tile matches.
    /// </summary>
    static string Where(TileScript tile)
    {
        BackroundScript board = BackroundScript.instance;
        for (int x = 0; x < board.width; x++)
        {
            for (int y = 0; y < board.height; y++)
            {
                if (board.GetTile(new Vector2Int(x, y)) == tile)
                {
                    return new Vector2Int(x, y).ToString();
                }
            }
        }
        return "?";
    }
}
