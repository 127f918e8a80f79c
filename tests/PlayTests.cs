/*
 * Walks a player's path through the game's scenes, one fact per action. Each test starts from
 * PlayerPrefs that the Session constructor has cleared. It seeds the values it needs, loads a
 * scene with Load and drives it with Play commands or timed waits. It then asserts on active
 * objects through Shown, on Text labels through Label, and on PlayerPrefs, SceneManager.Current
 * and singleton instances. Frames advance only inside Load, Play and RunUntil, so each assertion
 * reads state exactly as the last of those calls left it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the player does, in the order of play.</summary>
public class PlayTests : Session
{
    [Fact]
    public void Launch_ResetsGamePlayAndLoadsMainMenu()
    {
        // GamePlay is seeded to Game so the later check proves the splash scene resets it, rather
        // than reading an untouched key.
        PlayerPrefs.SetString("GamePlay", "Game");
        Load("Splash");
        Assert.Equal("Splash", SceneManager.Current);
        // A tenth of a second of game time is enough for the splash scene to move on to the main
        // menu.
        Play("wait 0.1");
        Assert.Equal("Main Menu", SceneManager.Current);
        Assert.Equal("NotGame", PlayerPrefs.GetString("GamePlay"));
        // With GamePlay reset to NotGame, the menu keeps the unlock dialog hidden; in the next
        // test a Game value shows it.
        Assert.False(Shown("Unlock Dialog"));
    }

    [Fact]
    public void MainMenu_ShowsCashEachFrameAndUnlockDialogAfterGameplay()
    {
        // A Game value marks a return from gameplay, and that is what makes the unlock dialog
        // appear on load.
        PlayerPrefs.SetString("GamePlay", "Game");
        PlayerPrefs.SetInt("Earning", 700);
        Load("Main Menu");
        Assert.Equal("$700", Label("Level Cash"));
        Assert.True(Shown("Unlock Dialog"));
        // Earning changes after the load, and two hundredths of a second later the label reads
        // $900, so the cash text is refreshed from PlayerPrefs each frame rather than once.
        PlayerPrefs.SetInt("Earning", 900);
        Play("wait 0.02");
        Assert.Equal("$900", Label("Level Cash"));
    }

    [Fact]
    public void PrivacyConsent_PanelOpensUntilAcceptedAndHidesCash()
    {
        // Empty PlayerPrefs hold no Privacy key, so the panel opens on load and the cash label
        // stays blank until consent is given.
        Load("Main Menu");
        Assert.True(Shown("Privacy Panel"));
        Assert.Equal("", Label("Cash"));
        // Accepting stores Privacy as 1, hides the panel and fills the cash label, showing $0
        // because Earning is unset.
        Play("MainMenu.AcceptFunc");
        Assert.False(Shown("Privacy Panel"));
        Assert.Equal("$0", Label("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Privacy"));
        // Reopening the policy shows the panel and blanks the cash again, but the stored consent
        // survives, so a fresh load keeps the panel closed.
        Play("MainMenu.PrivacyPolicyOpen");
        Assert.True(Shown("Privacy Panel"));
        Assert.Equal("", Label("Cash"));
        Load("Main Menu");
        Assert.False(Shown("Privacy Panel"));
    }

    [Fact]
    public void RateUsAndVisitWeb_OpenTheirPagesAndVisitingConsents()
    {
        Load("Main Menu");
        // Both commands run inside Printed, which captures console output, so the assertions check
        // the OpenURL lines they write.
        string printed = Printed("MainMenu.RateUs", "MainMenu.VisitWeb");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, printed);
        Assert.Contains("OpenURL https://privacy.example/policy", printed);
        // Visiting the web page also records consent, with the same Privacy value of 1 that
        // accepting sets.
        Assert.Equal(1, PlayerPrefs.GetInt("Privacy"));
    }

    [Fact]
    public void Play_CallsTheAdServiceAndLoadsLevelSelection()
    {
        Load("Main Menu");
        // The play button writes an AdsLoader line to the console, and after that command the
        // current scene is level selection.
        Assert.Contains("AdsLoader", Printed("MainMenu.Play"));
        Assert.Equal("Level Selection", SceneManager.Current);
    }

    [Fact]
    public void Settings_RestoredFromPlayerPrefsAndChangedByTaps()
    {
        // Stored 2, 1 and 1 mean high quality, sound off and steering wheel, while the unset Music
        // reads as music on; quality level 0 is forced first so the check proves the stored level
        // was applied.
        PlayerPrefs.SetInt("Quality", 2);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Controls", 1);
        QualitySettings.SetQualityLevel(0);
        Load("Main Menu");
        GameSettingsManager settings = GameSettingsManager.instance;
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Shown("High Quality") && Shown("Sound Off") && Shown("Music On") && Shown("Steering Wheel"));
        Assert.False(settings.soundAudioSource.enabled);
        Assert.Equal(RCC_Settings.MobileController.SteeringWheel, RCC_Settings.Instance.mobileController);

        // Each tap passes an option index: quality 1 is medium, sound 0 is on, music 1 is off and
        // controls 0 is touch screen, and PlayerPrefs must hold the same indexes afterwards.
        Play("GameSettingsManager.SetQuality 1", "GameSettingsManager.CheckSound 0", "GameSettingsManager.CheckMusic 1", "GameSettingsManager.ControlSettings 0");
        Assert.True(Shown("Medium Quality") && !Shown("High Quality"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.True(Shown("Sound On") && !Shown("Sound Off") && settings.soundAudioSource.enabled);
        Assert.True(Shown("Music Off") && !Shown("Music On") && !settings.musicAudioSource.enabled);
        Assert.True(Shown("Touch Controls") && !Shown("Steering Wheel"));
        Assert.Equal(RCC_Settings.MobileController.TouchScreen, RCC_Settings.Instance.mobileController);
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { PlayerPrefs.GetInt("Quality"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Controls") });

        // StartAudio leaves both sources playing and StopAudio leaves neither playing.
        Play("GameSettingsManager.StartAudio");
        Assert.True(settings.soundAudioSource.isPlaying && settings.musicAudioSource.isPlaying);
        Play("GameSettingsManager.StopAudio");
        Assert.False(settings.soundAudioSource.isPlaying || settings.musicAudioSource.isPlaying);
    }

    [Fact]
    public void VehicleShop_BuysACarWithCashThenSelectsIt()
    {
        // 600 cash covers the second car's price of 500 and leaves 100 after the purchase.
        PlayerPrefs.SetInt("Earning", 600);
        Load("Main Menu");
        // Touching the hand hides the hint, and one step right moves from car 1 to the locked car
        // 2, so Buy shows instead of Select and the left arrow appears.
        Play("VehicleSelectionScript.HandTouched", "VehicleSelectionScript.RightBtnFun");
        Assert.False(Shown("Hand Hint"));
        Assert.True(Shown("Car 2") && Shown("Spec 2") && !Shown("Car 1") && !Shown("Spec 1"));
        Assert.Equal("500$", Label("Price"));
        Assert.True(Shown("Left Arrow") && Shown("Buy Button") && !Shown("Select Button"));

        Play("VehicleSelectionScript.BuyBtn");
        Assert.True(Shown("Buy Dialog"));
        // The dialog's first child must already be scaled above 1 when the dialog shows.
        Assert.True(Find("Buy Dialog").transform.GetChild(0).localScale.x > 1);
        // Confirming spends the price: 600 - 500 leaves 100 in both PlayerPrefs and the Earning
        // label, and Car1 stores 1 to mark car index 1 as owned.
        Play("VehicleSelectionScript.UnlockYes");
        Assert.False(Shown("Buy Dialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(100, PlayerPrefs.GetInt("Earning"));
        Assert.Equal("100$", Label("Earning"));
        Assert.True(Shown("Select Button") && !Shown("Buy Button"));

        // Selecting stores the zero-based car index, 1, in Vehicle and moves to level selection.
        Play("VehicleSelectionScript.SelectBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
        Assert.Equal("Level Selection", SceneManager.Current);
    }

    [Fact]
    public void LevelSelection_MarksLevelsAndTypesTheChosenMission()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("Earning", 50);
        Load("Level Selection");
        LevelSelectionScript selection = LevelSelectionScript.instance;
        GameObject[] buttons = selection.LevelBtns;
        Assert.Equal("$50", Label("Cash"));
        // A level below the highest unlocked one, such as button 1, shows child 3 and the mark
        // under child 1, with no lock at child 4.
        Assert.True(Child(buttons[1], 3) && buttons[1].transform.GetChild(1).GetChild(0).gameObject.activeSelf && !Child(buttons[1], 4));
        // The highest unlocked level, button 2 when UnlockedLevel is 3, shows only child 2 and
        // carries BubbleFast.
        Assert.True(Child(buttons[2], 2) && !Child(buttons[2], 3) && !Child(buttons[2], 4));
        // Button 3 lies past the unlocked count, so its lock at child 4 is shown.
        Assert.True(Child(buttons[3], 4));
        Assert.True(buttons[2].GetComponent<BubbleFast>());

        // Choosing level 2 moves BubbleFast and child 6 onto its button at index 1. The old button
        // loses BubbleFast and its scale resets to one. Level stores the 1-based number 2.
        Play("LevelSelectionScript.LevelNo 2");
        Assert.True(buttons[1].GetComponent<BubbleFast>() && Child(buttons[1], 6));
        Assert.False(buttons[2].GetComponent<BubbleFast>());
        Assert.Equal(Vector3.one, buttons[2].transform.localScale);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // Just after the choice the mission shows only its first letter, and both play and the
        // level buttons are disabled; two seconds later the full line is typed and both are
        // enabled again.
        Assert.Equal("M", Label("Mission"));
        Assert.False(selection.play.interactable || buttons[0].GetComponent<Button>().interactable);
        Play("wait 2");
        Assert.Equal("Mission 2: park every car in its zone.", Label("Mission"));
        Assert.True(selection.play.interactable && buttons[0].GetComponent<Button>().interactable);
        // The objectives are replaced by a single entry, and right after choosing level 1 its
        // button is disabled again.
        selection.ObjectivesOfMission = new[] { Label("Mission") + "!" };
        Play("LevelSelectionScript.LevelNo 1");
        Assert.False(buttons[0].GetComponent<Button>().interactable);

        Play("LevelSelectionScript.Playbtn");
        Assert.Equal("GamePlay", SceneManager.Current);
    }

    [Fact]
    public void LevelStart_ShowsTheChosenLevelWithItsFirstCarInControl()
    {
        // StartLevel stores Level 2, which the manager turns into the zero-based LevelNos 1 and so
        // uses Levels[1].
        StartLevel(2);
        GameManager manager = GameManager.instance;
        var car = manager.Levels[1].StartCar.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(1, manager.LevelNos);
        Assert.True(Shown("Level 2") && !Shown("Level 1"));
        Assert.True(car.canControl);
        // The level's start car must be the one object followed by the vehicle manager, the camera
        // and the minimap.
        Assert.Same(car, RCC_SceneManager.Instance.activePlayerVehicle);
        Assert.Same(car, Find("Camera").GetComponent<RCC_Camera>().playerCar);
        Assert.Same(car.gameObject, bl_MiniMap.instance.m_Target);
        // The level's first parking zone is the current target, and the guide arrow faces it.
        Assert.Same(Find("Park 1"), manager.CurrentParkingPoint);
        Assert.Equal("Game", PlayerPrefs.GetString("GamePlay"));
        Assert.True(Shown("Level 2 Cars") && !Shown("Level 5 Cars"));
        AssertArrowAt(manager.CurrentParkingPoint);

        // The level message is still empty after 1.5 seconds and begins with "Level 2:" one second
        // later.
        Play("wait 1.5");
        Assert.Equal("", Label("Message"));
        Play("wait 1");
        Assert.StartsWith("Level 2:", Label("Message"));
    }

    [Fact]
    public void Parking_HandsOverEachCarAndCompletesTheLevel()
    {
        StartLevel(1);
        GameManager manager = GameManager.instance;
        GameObject first = manager.Loader;
        // Each zone names the car that takes over once it is parked; it is read before driving so
        // the handover can be checked.
        GameObject second = Find("Park 1").GetComponent<ParkFunc>().NextCarLoad;
        Play("drive Park 1 5");
        Assert.Same(second, manager.Loader);
        Assert.True(second.activeSelf && second.GetComponent<RCC_CarControllerV3>().canControl);
        // The parked car loses control and its second child is hidden.
        Assert.False(first.GetComponent<RCC_CarControllerV3>().canControl || first.transform.GetChild(1).gameObject.activeSelf);
        // In level 1 the next car is moved to the level's first loading position.
        Assert.Equal(manager.Levels[0].LoadingPositions[0].transform.position, second.transform.position);
        Assert.Same(second, RCC_SceneManager.Instance.activePlayerVehicle.gameObject);
        Assert.Same(second, Find("Camera").GetComponent<RCC_Camera>().playerCar.gameObject);
        Assert.Same(second, bl_MiniMap.instance.m_Target);
        Assert.Equal("1", Label("Cars Parked"));
        Assert.True(Shown("Park 2"));
        AssertArrowAt(Find("Park 2"));

        // Parking the other three zones completes level 1: UnlockedLevel rises to 2, 500 cash is
        // paid onto an empty balance, the complete panel shows, the parking UI hides and the last
        // car stops being controllable.
        Play("drive Park 2 5", "drive Park 3 5", "drive Park 4 5");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(500, PlayerPrefs.GetInt("Earning"));
        Assert.True(Shown("Level Complete"));
        Assert.False(Shown("Parking") || Shown("Park Bar"));
        Assert.False(manager.Loader.GetComponent<RCC_CarControllerV3>().canControl);
    }

    [Fact]
    public void TrackSections_CarRevealsObstacleAndPassesToTheNextSection()
    {
        StartLevel(1);
        // The obstacle trigger reveals obstacle 1 when the player's car drives into it.
        Play("drive Obstacle Trigger 0.1");
        Assert.True(Shown("Obstacle 1"));
        // The section trigger shows the next section and its obstacle; the passed section stays
        // visible until three seconds later.
        Play("drive Section Trigger 0.1");
        Assert.True(Shown("Section 2") && Shown("Obstacle 2") && Shown("Section 1"));
        Play("wait 3");
        Assert.False(Shown("Section 1"));
    }

    [Fact]
    public void Typers_RetypeTypeWithSoundAndTypeThenErase()
    {
        StartLevel(1);
        // The title shows only its first letter because typing has just begun.
        Assert.Equal("P", Label("Title"));
        TypingLevels typing = TypingLevels.instance;
        // At 69 typed characters the arrow icon is still hidden; at 70 it shows, and by then the
        // title has finished typing.
        RunUntil(() => Label("Message").Length == 69);
        Assert.False(typing.arrowIcon.gameObject.activeSelf);
        RunUntil(() => Label("Message").Length == 70);
        Assert.True(typing.arrowIcon.gameObject.activeSelf);
        Assert.Equal("Park them all", Label("Title"));
        RunUntil(() => Label("Message") == typing.message);
        // TypeOff erases from the end, so at 10 characters the text equals the message's first 10,
        // and it continues until the text is empty.
        typing.StartCoroutine(typing.TypeOff());
        RunUntil(() => Label("Message").Length == 10);
        Assert.Equal(typing.message.Substring(0, 10), Label("Message"));
        RunUntil(() => Label("Message") == "");
        Assert.Equal("", Label("Message"));

        Load("Level Selection");
        // GetText 3 types level 3's mission; its typing sound stays enabled while two or more
        // characters remain and is off once one remains.
        Play("TextTyper1.GetText 3");
        AudioSource sound = Find("Mission Typer").GetComponent<AudioSource>();
        string mission = "Mission 3: park every car in its zone.";
        Assert.True(sound.enabled);
        RunUntil(() => Label("Typed Mission").Length == mission.Length - 2);
        Assert.True(sound.enabled);
        RunUntil(() => Label("Typed Mission").Length == mission.Length - 1);
        Assert.False(sound.enabled);
        RunUntil(() => Label("Typed Mission") == mission);
        Assert.Equal(mission, Label("Typed Mission"));
    }

    /// <summary>
    /// Whether the button's child at the given index is active in itself, regardless of its
    /// parents.
    /// </summary>
    static bool Child(GameObject button, int index) => button.transform.GetChild(index).gameObject.activeSelf;

    /// <summary>
    /// The arrow's rotation must equal a look rotation from the arrow's position toward the point,
    /// using the default up vector.
    /// </summary>
    static void AssertArrowAt(GameObject point)
    {
        Transform arrow = Find("Arrow").transform;
        Assert.Equal(Quaternion.LookRotation(point.transform.position - arrow.position), arrow.rotation);
    }
}
