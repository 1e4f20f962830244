/*
 * Builds and drives the scripts' objects in place of the engine. Begin empties GameObject.All and
 * starts the kept Tools object. Game and Level note how many objects exist, make the scene with
 * Make and wire the fields the scripts read, then send Awake and Start only to the objects made
 * since, so Tools is not started twice. Pointer turns a table point into Input.mousePosition
 * through the main camera, and Aim, Power, Contact, Rest and Frame send the messages a player or
 * the physics would. All of it shares GameObject.All and the static Tools field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part, for the example and the tests: builds the objects of the Game and Level
/// scenes as the scripts look them up, and delivers the pointer, messages, contacts and frames.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Begin sets this, and Level reads Tools.PackageObj through it, so Begin must run before
    /// Level.
    /// </summary>
    public static Tools Tools;

    /// <summary>Starts anew with only the "Tools" object, as the Main scene leaves it.</summary>
    public static Tools Begin()
    {
        // Removes kept objects too, so each Begin starts from nothing.
        GameObject.All.Clear();
        GameObject tools = new GameObject("Tools");
        Tools = tools.AddComponent<Tools>();
        Tools.GoogleAnalytics = tools.AddComponent<GoogleAnalyticsV4>();
        // Run(0) reaches only Tools here; its Start loads the packs and the player's progress.
        Run(0);
        return Tools;
    }

    /// <summary>Builds the scene that SceneManager.LoadScene last asked for.</summary>
    public static void Load()
    {
        // A null or any other scene name builds nothing.
        if (SceneManager.Loaded == "Game")
        {
            Game();
        }
        else if (SceneManager.Loaded == "Level")
        {
            Level();
        }
    }

    public static Game Game()
    {
        // Later objects are appended after this index, so Run(first) starts only this scene's
        // objects. This relies on LoadScene having removed the previous scene's objects.
        int first = GameObject.All.Count;
        GameObject ui = Make("UI");
        Make("TopBar/BtnShoot", ui).AddComponent<Button>();

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        // The camera is centred on the table at x 0.28, z -0.45. With orthographicSize 4.65 and a
        // screen height of 1536, one pixel spans 9.3 / 1536 ≈ 0.006055 world units.
        cam.transform.position = new Vector3(0.28f, 10, -0.45f);
        cam.AddComponent<Camera>().orthographicSize = 4.65f;

        GameObject masa = Make("Masa");
        BilliardsTable table = masa.AddComponent<BilliardsTable>();
        masa.AddComponent<LineRenderer>().enabled = false;
        table.Istaka = Make("Istaka");
        table.Istaka.SetActive(false);

        Game game = Make("Game").AddComponent<Game>();
        game.Masa = masa;
        game.PopUpAciFalso = Make("PopUpAciFalso", ui);
        game.PopUpAciFalso.SetActive(false);
        FalsoBar falso = Make("FalsoBar", game.PopUpAciFalso).AddComponent<FalsoBar>();
        falso.Isaret = Rect("Isaret", falso.gameObject).gameObject;
        AciBar aci = Make("AciBar", game.PopUpAciFalso).AddComponent<AciBar>();
        aci.Isaret = Rect("Isaret", aci.gameObject).gameObject;
        aci.Isaret.transform.rotation = Quaternion.Euler(0, 0, 1);

        // The cue ball is the same object under both names, on the table's centre line at x -2.
        // The yellow ball sits at 1 and the red at 2.5.
        game.BTop = table.TopBeyaz = Ball("Beyaz", -2, masa, falso, aci);
        game.BTop.GetComponent<BilliardsBall>().Use = true;
        game.STop = table.TopSari = Ball("Sari", 1, masa, falso, aci);
        game.KTop = table.TopKirmizi = Ball("Kirmizi", 2.5f, masa, falso, aci);
        // Each cushion is 0.5 thick. The inner faces lie at x -4.05 and 4.61 and at z -2.6 and
        // 1.69, which centres them on x 0.28, z about -0.45, as the camera is.
        Band("BandLeft", -4.3f, -0.45f, 0.5f, 5);
        Band("BandRight", 4.86f, -0.45f, 0.5f, 5);
        Band("BandBottom", 0.28f, -2.85f, 9.5f, 0.5f);
        Band("BandTop", 0.28f, 1.94f, 9.5f, 0.5f);

        ShootBar shoot = Make("ShootBar", ui).AddComponent<ShootBar>();
        shoot.Top = game.BTop;
        shoot.Isaret = Rect("Isaret", shoot.gameObject).gameObject;
        // A height of 30 matches ShootBar's starting Power of 300, since Drag sets Power to ten
        // times the height.
        shoot.Isaret.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30);
        game.ShootBar = shoot.gameObject;
        game.StarBar = Make("StarBar", ui);
        game.StarBar.AddComponent<StarBar>();
        Make("Star1", game.StarBar);
        Make("Star2", game.StarBar);
        Make("Star3", game.StarBar);

        // The sprite names follow the Band values in order.
        game.ReqIcons = new[] { new Sprite { name = "FreeBand" }, new Sprite { name = "OneBand" }, new Sprite { name = "TwoBand" }, new Sprite { name = "ThreeBand" } };
        game.PopUpComplate = PopUp("PopUpComplate", ui, "Req1", "Req2/Text");
        Make("Star", game.PopUpComplate).AddComponent<Animator>().enabled = false;
        game.PopUpFailed = PopUp("PopUpFailed", ui, "Req1", "Req2/Text");
        game.PopUpPlay = PopUp("PopUpPlay", ui, "Req1/Icon", "Req2/Txt");
        Make("Title/Text", game.PopUpPlay).AddComponent<Text>();
        game.PopUpReward = PopUp("PopUpReward", ui, null, "Content");
        // This runs only after every field is wired, so Awake and Start see the finished scene.
        Run(first);
        return game;
    }

    public static LevelScene Level()
    {
        int first = GameObject.All.Count;
        GameObject ui = Make("UI");
        Make("TopBar/StarBar/Txt", ui).AddComponent<Text>();
        Make("TopBar/Title", ui).AddComponent<Image>();
        Make("PlayPopUp", ui).SetActive(false);

        LevelScene scene = Make("LevelScene").AddComponent<LevelScene>();
        scene.Title = new[] { new Sprite { name = "Istanbul" }, new Sprite { name = "Bogota" }, new Sprite { name = "Mexico" }, new Sprite { name = "Hanoi" }, new Sprite { name = "Seul" } };
        scene.PopUpReward = Make("PopUpReward", ui);
        scene.PopUpReward.SetActive(false);
        scene.PopUpReview = Make("PopUpReview", ui);
        scene.PopUpReview.SetActive(false);

        // There is one LvlItem per level, with Ids 1 to n; each item's Start looks up its
        // LevelData by that Id in the open pack.
        for (int i = 1; i <= Tools.PackageObj.Levels.Count; i++)
        {
            // Make finds the existing "Levels" child under UI, so every item shares one Levels
            // parent.
            LvlItem item = Make("Levels/Level" + i, ui).AddComponent<LvlItem>();
            item.Id = i;
            item.LevelScene = scene;
            Make("Txt", item.gameObject).AddComponent<Text>();
            Make("Lock", item.gameObject);
            Make("Star1", item.gameObject);
            Make("Star2", item.gameObject);
            Make("Star3", item.gameObject);
        }
        Run(first);
        return scene;
    }

    /// <summary>Puts the pointer over a point of the table, through the main camera.</summary>
    public static void Pointer(Vector3 world)
    {
        Camera cam = Camera.main;
        // The inverse of Camera.ScreenToWorldPoint. The point (1, 0, -0.45) gives x = 1024 + 0.72
        // / 0.006055 ≈ 1142.9 and y = 768. Without an active MainCamera, cam is null and this
        // throws.
        float unit = 2 * cam.orthographicSize / Screen.height;
        Input.mousePosition = new Vector3(Screen.width / 2f + (world.x - cam.transform.position.x) / unit, Screen.height / 2f + (world.z - cam.transform.position.z) / unit, 0);
    }

    /// <summary>Aims as a player would: a drag on the table ending over the point.</summary>
    public static void Aim(Vector3 world)
    {
        Pointer(world);
        GameObject.Find("Masa").SendMessage("OnMouseDrag");
    }

    /// <summary>Sets the power by dragging the shoot bar's marker down by the given world distance.</summary>
    public static void Power(float pull)
    {
        ShootBar bar = GameObject.Find("ShootBar").GetComponent<ShootBar>();
        // DragBegin records z 0; Drag then sees the pointer at z -pull, so gap = pull and the
        // marker rises by pull × 20. From the starting 30, a pull of 2.5 gives 80 and Power 800,
        // and any pull above 3.5 is clamped to 100, giving Power 1000.
        Pointer(new Vector3(0, 0, 0));
        bar.DragBegin();
        Pointer(new Vector3(0, 0, -pull));
        bar.Drag();
    }

    /// <summary>Reports a contact of the ball, as physics would.</summary>
    public static void Contact(GameObject ball, string other)
    {
        // Only the transform is filled in. If no active object has that name, Find gives null and
        // this line throws.
        ball.SendMessage("OnCollisionEnter", new Collision { transform = GameObject.Find(other).transform });
    }

    /// <summary>Brings every ball to rest.</summary>
    public static void Rest()
    {
        // FindAll does not check activity, so inactive balls are stopped too; the shadows are
        // untagged and left alone.
        foreach (GameObject o in GameObject.All.FindAll(g => g.tag == "Ball"))
        {
            o.GetComponent<Rigidbody>().velocity = Vector3.zero;
            o.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    /// <summary>One frame: Update to every active object.</summary>
    public static void Frame()
    {
        // This moves no ball: positions change only where a script sets them.
        Send(0, "Update");
    }

    static void Run(int first)
    {
        // Every new object gets Awake before any gets Start.
        Send(first, "Awake");
        Send(first, "Start");
    }

    static void Send(int first, string message)
    {
        // GetRange copies the range, so objects made or removed while the messages run do not
        // break the loop.
        foreach (GameObject o in GameObject.All.GetRange(first, GameObject.All.Count - first))
        {
            // Objects inactive when their scene is built, such as the pop-ups, get no Awake or
            // Start from this host at all.
            if (o.activeInHierarchy)
            {
                o.SendMessage(message);
            }
        }
    }

    /// <summary>Finds or makes each object of a path such as "TopBar/BtnShoot".</summary>
    static GameObject Make(string path, GameObject parent = null)
    {
        foreach (string n in path.Split('/'))
        {
            // At the root, parent is null and nothing is reused: each root-level call makes a new
            // object even if one with that name exists.
            Transform found = parent?.transform.Find(n);
            GameObject o = found != null ? found.gameObject : new GameObject(n);
            o.transform.SetParent(parent?.transform);
            parent = o;
        }
        return parent;
    }

    static RectTransform Rect(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<RectTransform>();
    }

    static GameObject Ball(string name, float x, GameObject masa, FalsoBar falso, AciBar aci)
    {
        GameObject o = Make(name);
        // Rest finds the balls by this tag.
        o.tag = "Ball";
        o.transform.position = new Vector3(x, 0, -0.45f);
        o.AddComponent<Rigidbody>();
        o.AddComponent<SphereCollider>().radius = 0.15f;
        BilliardsBall ball = o.AddComponent<BilliardsBall>();
        ball.Masa = masa;
        ball.FalsoBar = falso.gameObject;
        ball.AciBar = aci.gameObject;
        ball.Shadow = Make(name + "Shadow");
        ball.Shadow.SetActive(false);
        return o;
    }

    static void Band(string name, float x, float z, float sizeX, float sizeZ)
    {
        GameObject o = Make(name);
        o.tag = "Band";
        o.transform.position = new Vector3(x, 0, z);
        o.AddComponent<BoxCollider>().size = new Vector3(sizeX, 1, sizeZ);
    }

    static GameObject PopUp(string name, GameObject ui, string image, string text)
    {
        GameObject o = Make(name, ui);
        if (image != null)
        {
            Make(image, o).AddComponent<Image>();
        }
        // A path such as "Req2/Text" makes Req2 under the pop-up and Text under Req2.
        Make(text, o).AddComponent<Text>();
        o.SetActive(false);
        return o;
    }
}
