/*
 * Builds each scene's objects in place of scene files: Register maps each scene name to a builder,
 * and SceneManager runs that builder when the scene loads. Each builder creates GameObjects
 * through Make and its helpers, then assigns the scripts' public fields to them. Creation order
 * counts, because Awake and OnEnable are sent to the active objects in that order only after the
 * whole builder has finished. Objects created inactive stay asleep until a script calls SetActive
 * on them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, as the engine would load them from scene files: one builder per name that the
/// scripts load. Each creates the objects that the scripts look up and wires their fields. No art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Fifteen objectives, one per level button. Level selection and its typer share the same
    /// array.
    /// </summary>
    static readonly string[] Missions = Enumerable.Range(1, 15).Select(n => $"Mission {n}: park every car in its zone.").ToArray();

    public static void Register()
    {
        // Keys must match the names that LoadSceneAsync is given, since Load looks the builder up
        // by that name.
        SceneManager.Builders["Splash"] = SplashScene;
        SceneManager.Builders["Main Menu"] = MainMenuScene;
        SceneManager.Builders["Level Selection"] = LevelSelectionScene;
        SceneManager.Builders["GamePlay"] = GamePlayScene;
    }

    /// <summary>
    /// A null parent makes a root object. The GameObject constructor adds it to
    /// SceneManager.Objects, and SetActive wakes nothing here because building is still set.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The BoxCollider matters to Host.Drive, which reads the trigger's Collider.enabled to decide
    /// whether to send enter and stay.
    /// </summary>
    static T Trigger<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        T trigger = Make<T>(name, parent, active);
        trigger.gameObject.AddComponent<BoxCollider>();
        return trigger;
    }

    /// <summary>
    /// Icons start hidden and are returned in argument order, so index 0 is the first name given.
    /// </summary>
    static Image[] Icons(GameObject parent, params string[] names) => names.Select(name => Make<Image>(name, parent, false)).ToArray();

    static GameObject[] Hidden(string name, int count, GameObject parent) => Enumerable.Range(1, count).Select(n => Make(name + " " + n, parent, false)).ToArray();

    /// <summary>
    /// The Panel child is active itself, but it shows only once the dialog is activated, since
    /// activeInHierarchy checks the parent.
    /// </summary>
    static GameObject Dialog(string name, GameObject parent)
    {
        GameObject dialog = Make(name, parent, false);
        Make("Panel", dialog);
        return dialog;
    }

    static void SplashScene()
    {
        Make<bl_SceneLoader>("Scene Loader");
        Make<Splash>("Splash");
    }

    static void MainMenuScene()
    {
        Make<bl_SceneLoader>("Scene Loader");
        // MainMenu's Awake uses CashText.instance, so its label comes first.
        Label("Cash").gameObject.AddComponent<CashText>();
        MainMenu menu = Make<MainMenu>("Main Menu");
        menu.PrivacyPolicy = Make("Privacy Panel", menu.gameObject, false);
        menu.UnlockDialoge = Make("Unlock Dialog", menu.gameObject, false);
        menu.LevelCashText = Label("Level Cash", menu.gameObject);

        GameSettingsManager settings = Make<GameSettingsManager>("Settings Panel");
        GameObject panel = settings.gameObject;
        settings.qualitySettings = Icons(panel, "Low Quality", "Medium Quality", "High Quality");
        settings.controlImages = Icons(panel, "Touch Controls", "Steering Wheel");
        settings.soundImage = Icons(panel, "Sound On", "Sound Off");
        settings.MusicImage = Icons(panel, "Music On", "Music Off");
        settings.soundAudioSource = Make<AudioSource>("Sound", panel);
        settings.musicAudioSource = Make<AudioSource>("Music", panel);

        VehicleSelectionScript shop = Make<VehicleSelectionScript>("Vehicle Shop");
        GameObject s = shop.gameObject;
        shop.Cars = Hidden("Car", 5, s);
        shop.CarSpec = Hidden("Spec", 5, s);
        // Five prices for the five cars and five specs.
        shop.Price = new[] { 0, 500, 1000, 1500, 2000 };
        shop.PriceText = Label("Price", s);
        shop.EarningText = Label("Earning", s);
        shop.LeftBtn = Make("Left Arrow", s, false);
        shop.RightBtn = Make("Right Arrow", s);
        shop.Hand = Make("Hand Hint", s);
        shop.Buybtn = Make("Buy Button", s, false);
        shop.selectbtn = Make("Select Button", s);
        shop.UnLockDialoge = Dialog("Buy Dialog", s);
        shop.InsufficientCashDialoge = Dialog("Insufficient Cash Dialog", s);
    }

    static void LevelSelectionScene()
    {
        Make<bl_SceneLoader>("Scene Loader");
        LevelSelectionScript selection = Make<LevelSelectionScript>("Level Selection");
        GameObject s = selection.gameObject;
        // LevelButton numbers its buttons from 1, so LevelBtns[0] is "Level 1".
        selection.LevelBtns = Enumerable.Range(1, 15).Select(n => LevelButton(n, s)).ToArray();
        selection.ObjectivesOfMission = Missions;
        selection.MissionDescription = Label("Mission", s);
        selection.LockDialoge = Make("Lock Dialog", s, false);
        selection.play = Make<Button>("Play", s);
        selection.LevelCashText = Label("Cash", s);

        TextTyper1 typer = Make<TextTyper1>("Mission Typer", s);
        // The typer gets an AudioSource that starts disabled.
        typer.gameObject.AddComponent<AudioSource>().enabled = false;
        typer.MissionDescription = Label("Typed Mission", s);
        typer.ObjectivesOfMission = Missions;
    }

    /// <summary>Children: 0 number, 1 stars (child 0 a star), 2 current, 3 cleared, 4 lock, 5 frame, 6 chosen.</summary>
    static GameObject LevelButton(int number, GameObject parent)
    {
        // Children are added in the order the summary lists, because scripts reach them by index.
        GameObject button = Make<Button>("Level " + number, parent).gameObject;
        Label("Number", button, "" + number);
        Make("Star", Make("Stars", button), false);
        Make("Current", button, false);
        Make("Cleared", button, false);
        Make("Lock", button);
        Make("Frame", button);
        Make("Chosen", button, false);
        return button;
    }

    static void GamePlayScene()
    {
        Make<bl_SceneLoader>("Scene Loader");
        GameManager manager = Make<GameManager>("Game Manager");
        // All fifteen level roots start inactive. GameManager.Start activates only
        // Levels[PlayerPrefs "Level" - 1], so a stored "Level" of 3 shows "Level 3".
        manager.Levels = Enumerable.Range(0, 15).Select(BuildLevel).ToArray();
        manager.ParkImage = Make<Image>("Park Bar", null, false);
        // This fill becomes the park bar's child 0, where GameManager expects it, and it starts
        // empty.
        Make<Image>("Fill", manager.ParkImage.gameObject).fillAmount = 0;
        manager.CarParkedText = Label("Cars Parked");
        // GameManager.Start sets playerCar on this object's RCC_Camera.
        manager.RccCam = Make<RCC_Camera>("Camera").gameObject;
        // bl_MiniMap sets its instance in Awake, which GameManager.Start reads to set the map
        // target.
        Make<bl_MiniMap>("Mini Map");
        manager.LevelCompletePanel = Make("Level Complete", null, false);
        // LevelCompleteFunc adds this reward to "Earning" each time a level is completed.
        manager.LevelReward = 500;

        TruckFunctionality truck = Make<TruckFunctionality>("Truck");
        GameObject t = truck.gameObject;
        truck.Level2Cars = Make("Level 2 Cars", t, false);
        truck.Level5Cars = Make("Level 5 Cars", t, false);
        truck.Level8Cars = Make("Level 8 Cars", t, false);
        truck.Level11Cars = Make("Level 11 Cars", t, false);
        truck.Level14Cars = Make("Level 14 Cars", t, false);
        truck.Arrow = Make("Arrow", t);

        Trigger<HardleOn>("Obstacle Trigger").Hardle = Make("Obstacle 1", null, false);
        OnAndOff section = Trigger<OnAndOff>("Section Trigger");
        section.LastLevelobject = Make("Section 1");
        section.NextLevelObject = Make("Section 2", null, false);
        section.HardleObjectLast = Make("Obstacle 2", null, false);

        // TypingLevels sets its instance in Start, which is why GameManager waits one frame before
        // sending the level message.
        TypingLevels typing = Label("Message").gameObject.AddComponent<TypingLevels>();
        typing.arrowIcon = Make<Image>("Arrow Icon", typing.gameObject, false);
        Label("Title", null, "Park them all").gameObject.AddComponent<TextTyper>();
    }

    /// <summary>
    /// Four cars and four chained zones; the next cars of levels 0, 3, 6, 9 and 12 wait hidden for
    /// their loading positions, and levels 12 and 14 carry riders.
    /// </summary>
    static Level BuildLevel(int n)
    {
        // Levels are 0-based here but named from 1, so n = 0 builds "Level 1".
        GameObject root = Make("Level " + (n + 1), null, false);
        GameObject[] cars = Enumerable.Range(1, 4).Select(i => Car(i, n, root)).ToArray();
        GameObject[] loading = Enumerable.Range(1, 3).Select(i => Make("Loading " + i, root)).ToArray();
        GameObject parking = Make("Parking", root);
        // Only Park 1 starts active. The others are shown as they are reached, through
        // GameManager.waitforNextPark.
        ParkFunc[] zones = Enumerable.Range(1, 4).Select(i => Trigger<ParkFunc>("Park " + i, parking, i == 1)).ToArray();
        GameObject up = Make("Up Ramp", root, false);
        GameObject down = Make("Down Ramp", root);
        for (int i = 0; i < 4; i++)
        {
            // Zones sit at x = 10, 20, 30, 40 with z = 20. Loading points sit at x = -20 with z =
            // 5, 10, 15.
            zones[i].transform.position = new Vector3(10 * (i + 1), 0, 20);
            zones[i].upramp = up;
            zones[i].downramp = down;
            // The chain runs both ways. Zone i links back to zone i-1 and forward to zone i+1 and
            // car i+1, so Park 4 has no NextParkPoint or NextCarLoad.
            if (i > 0) zones[i].LastParkingPoint = zones[i - 1].gameObject;
            if (i < 3)
            {
                loading[i].transform.position = new Vector3(-20, 0, 5 * (i + 1));
                zones[i].NextParkPoint = zones[i + 1].gameObject;
                zones[i].NextCarLoad = cars[i + 1];
            }
        }
        // The three loading positions match the three handovers from one car to the next.
        return new Level
        {
            LevelObject = root,
            StartCar = cars[0],
            StartParkingPoint = zones[0].gameObject,
            Message = $"Level {n + 1}: drive each car into its glowing zone and hold it there until the bar fills up.",
            LoadingPositions = loading,
        };
    }

    static GameObject Car(int number, int level, GameObject root)
    {
        // Car 1 is always active. For levels where level % 3 is 0 (indices 0, 3, 6, 9, 12), cars 2
        // to 4 start hidden. For level 4 (index 3), cars 2 to 4 are hidden; for index 4 they are
        // all active.
        GameObject car = Make("Car " + number, root, number == 1 || level % 3 != 0);
        car.tag = "Player";
        // Host.Drive passes this collider, taken from the active player vehicle, as the argument
        // of the trigger messages.
        car.AddComponent<BoxCollider>();
        // GameManager.Start gives control to this controller on StartCar and makes it RCC's active
        // player vehicle.
        car.AddComponent<RCC_CarControllerV3>();
        Make("Body", car);
        Make("Marker", car);
        if (level == 12 || level == 14)
        {
            // At level index 12 every rider is active. At index 14 only car 1's rider is active,
            // and the riders of cars 2 to 4 start hidden.
            car.AddComponent<QuadPhysics>().Person = Make("Rider", car, level == 12 || number == 1);
        }
        return car;
    }
}
