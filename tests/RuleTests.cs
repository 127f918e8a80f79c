/*
 * Pins down the edge rules behind play, with one Session subclass for each area: settings, the
 * vehicle shop, level selection, parking and track triggers. Each test seeds only the PlayerPrefs
 * its case needs, then loads a scene and drives it with host commands or by sending trigger
 * messages straight to objects. Theories repeat the same steps over boundary values, such as a
 * balance exactly at or one below a price, or levels on either side of a ramp switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The rules and branches that play rests on, by part.

public class SettingsRules : Session
{
    [Fact]
    public void StoredValuesOutsideTheOptionsHideEveryIcon()
    {
        // Each value is one past its top option, so no icon in any group may be shown.
        PlayerPrefs.SetInt("Quality", 3);
        PlayerPrefs.SetInt("Sound", 2);
        PlayerPrefs.SetInt("Music", 2);
        PlayerPrefs.SetInt("Controls", 2);
        Load("Main Menu");
        foreach (string icon in new[] { "Low Quality", "Medium Quality", "High Quality", "Sound On", "Sound Off", "Music On", "Music Off", "Touch Controls", "Steering Wheel" })
        {
            Assert.False(Shown(icon), icon);
        }
    }
}

public class ShopRules : Session
{
    [Theory]
    [InlineData(500, "Buy Dialog", "Insufficient Cash Dialog")]
    [InlineData(499, "Insufficient Cash Dialog", "Buy Dialog")]
    public void AnExactBalanceCanBuyAndOneShortCannot(int earning, string shown, string hidden)
    {
        // 500 matches the car price exactly and may buy, while 499 is one short and gets the
        // insufficient cash dialog.
        PlayerPrefs.SetInt("Earning", earning);
        Load("Main Menu");
        // Selecting the locked car 1 leaves Vehicle at 0 whichever dialog appears.
        Play("VehicleSelectionScript.CarSelect 1", "VehicleSelectionScript.SelectBtn");
        Assert.True(Shown(shown) && !Shown(hidden));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle"));
    }

    [Theory]
    [InlineData(4, 0, false, true)]
    [InlineData(0, 4, true, false)]
    [InlineData(0, 2, true, true)]
    public void CarSelectShowsTheCarAndTheArrowsForItsPlace(int from, int car, bool left, bool right)
    {
        // Cars run from index 0 to 4: the first has no left arrow, the last has no right arrow and
        // a middle car has both. Only car 0 shows Select with empty PlayerPrefs.
        Load("Main Menu");
        // Selecting from another car first proves the old car is hidden, not only that the new one
        // is shown.
        Play("VehicleSelectionScript.CarSelect " + from, "VehicleSelectionScript.CarSelect " + car);
        Assert.True(Shown("Car " + (car + 1)) && !Shown("Car " + (from + 1)));
        Assert.Equal(left, Shown("Left Arrow"));
        Assert.Equal(right, Shown("Right Arrow"));
        Assert.Equal(car == 0, Shown("Select Button"));
    }

    [Fact]
    public void ATouchedHandHintStaysHiddenAndBackReloadsTheMenu()
    {
        // Hand 1 marks the hint as touched, so it stays hidden on load.
        PlayerPrefs.SetInt("Hand", 1);
        Load("Main Menu");
        Assert.False(Shown("Hand Hint"));
        // Back after moving to car 3 reloads the menu, and the reloaded menu shows car 1.
        Play("VehicleSelectionScript.CarSelect 2", "VehicleSelectionScript.Back");
        Assert.True(Shown("Car 1") && !Shown("Car 3"));
    }
}

public class LevelSelectionRules : Session
{
    [Fact]
    public void AFreshInstallOpensLevelOneAndALockedLevelOnlyOpensTheLockDialog()
    {
        // On a fresh install UnlockedLevel is written as 1 and the first button shows no lock.
        Load("Level Selection");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.False(LevelSelectionScript.instance.LevelBtns[0].transform.GetChild(4).gameObject.activeSelf);
        // A locked level opens only the lock dialog: Level stays unset and no mission text
        // appears.
        Play("LevelSelectionScript.LevelNo 2");
        Assert.True(Shown("Lock Dialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Equal("", Label("Mission"));
        Play("LevelSelectionScript.LockOk");
        Assert.False(Shown("Lock Dialog"));
    }

    [Fact]
    public void BackResetsGamePlayAndReturnsToTheMenu()
    {
        // Back resets GamePlay to NotGame, so the menu it returns to keeps the unlock dialog
        // hidden.
        PlayerPrefs.SetString("GamePlay", "Game");
        Load("Level Selection");
        Play("LevelSelectionScript.Back");
        Assert.Equal("Main Menu", SceneManager.Current);
        Assert.Equal("NotGame", PlayerPrefs.GetString("GamePlay"));
        Assert.False(Shown("Unlock Dialog"));
    }
}

public class ParkingRules : Session
{
    [Fact]
    public void LeavingAZoneEarlyResetsTheBar()
    {
        StartLevel(1);
        GameObject zone = Find("Park 1");
        Collider car = GameManager.instance.Loader.GetComponent<Collider>();
        Image fill = GameManager.instance.ParkImage.transform.GetChild(0).GetComponent<Image>();
        // 100 stays fill the bar to half. Leaving the zone hides the bar, resets the fill to zero
        // and keeps the same car in control.
        for (int step = 0; step < 100; step++) zone.SendMessage("OnTriggerStay", car);
        Assert.True(Shown("Park Bar"));
        Assert.Equal(0.5f, fill.fillAmount, 3);
        zone.SendMessage("OnTriggerExit", car);
        Assert.False(Shown("Park Bar"));
        Assert.Equal(0, fill.fillAmount);
        Assert.Same(car.gameObject, GameManager.instance.Loader);
    }

    [Theory]
    [InlineData(2, 2)]
    [InlineData(10, 1)]
    [InlineData(12, 1)]
    [InlineData(13, 3)]
    [InlineData(15, 3)]
    public void TheRampsSwitchAtTheLevelsCount(int level, int parks)
    {
        // Ramps start down and switch to up after a number of parks set by the level: two for
        // level 2, one for levels 10 and 12, and three for levels 13 and 15.
        StartLevel(level);
        for (int park = 1; park <= parks; park++)
        {
            Assert.True(Shown("Down Ramp") && !Shown("Up Ramp"));
            Play($"drive Park {park} 5");
        }
        Assert.True(Shown("Up Ramp") && !Shown("Down Ramp"));
    }

    [Fact]
    public void OutsideLevelsZeroThreeSixNineAndTwelveTheNextCarStaysWhereItIs()
    {
        // In level 2 the next car takes over where it stands instead of moving to a loading
        // position.
        StartLevel(2);
        GameObject next = Find("Park 1").GetComponent<ParkFunc>().NextCarLoad;
        Vector3 place = next.transform.position;
        Play("drive Park 1 5");
        Assert.Same(next, GameManager.instance.Loader);
        Assert.Equal(place, next.transform.position);
    }

    [Fact]
    public void RidersSwapWithTheCarsInTheLastLevel()
    {
        // In level 15 the riders follow control: the next car's Person is hidden before the
        // handover and shown after, and the parked car's Person is hidden.
        StartLevel(15);
        GameObject first = GameManager.instance.Loader;
        GameObject next = Find("Park 1").GetComponent<ParkFunc>().NextCarLoad;
        Assert.False(next.GetComponent<QuadPhysics>().Person.activeSelf);
        Play("drive Park 1 5");
        Assert.False(first.GetComponent<QuadPhysics>().Person.activeSelf);
        Assert.True(next.GetComponent<QuadPhysics>().Person.activeSelf);
    }

    [Theory]
    [InlineData(15, 15)]
    [InlineData(1, 5)]
    public void CompletingNeverUnlocksPastTheLastLevelNorLocksAgain(int level, int unlocked)
    {
        // Level 15 with 15 unlocked cannot unlock past the last level, and level 1 with 5 unlocked
        // does not lower the count; both cases still pay 500.
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        StartLevel(level);
        Play("drive Park 1 5", "drive Park 2 5", "drive Park 3 5", "drive Park 4 5");
        Assert.True(Shown("Level Complete"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(500, PlayerPrefs.GetInt("Earning"));
    }
}

public class TrackRules : Session
{
    [Fact]
    public void OnlyThePlayerRevealsTheObstacleAndASectionTriggerFiresOnce()
    {
        StartLevel(1);
        // A collider that is not the player's car enters the obstacle trigger, and the obstacle
        // stays hidden.
        Find("Obstacle Trigger").SendMessage("OnTriggerEnter", Find("Section Trigger").GetComponent<Collider>());
        Assert.False(Shown("Obstacle 1"));
        Play("drive Section Trigger 0.1");
        GameObject next = Find("Section 2");
        // Section 2 is hidden by hand after the first pass, and a second pass must not show it
        // again.
        next.SetActive(false);
        Play("drive Section Trigger 0.1");
        Assert.False(next.activeSelf);
    }
}
