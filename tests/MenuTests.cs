/*
 * Drives the main menu, garage and track selection levels through the Play helpers. Each class
 * loads its level in a constructor or helper, then checks the preferences, loaded level name, URL
 * and on-screen text that touches and keys produce. Each button is reached by fixed screen
 * coordinates written into the tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Every test starts on the main menu after one frame.
    /// </summary>
    public MenuTests() { Levels.Load("mainMenu"); Frames(); }

    [Fact]
    public void PlayOpensTheGarageAndExitQuits()
    {
        Touch(400, 150);
        Assert.Equal("garage", Application.loadedLevelName);
        Levels.Load("mainMenu");
        Touch(1200, 650);
        Assert.True(Application.isQuitting);
    }

    [Theory]
    [InlineData(700, 100, "cityDownload", "CMR")]
    [InlineData(900, 100, "4x4Download", "Derby2")]
    [InlineData(1100, 100, "speedDownload", "MSR")]
    [InlineData(900, 400, "trialDownload", "OTE")]
    public void PromoButtonPaysOnceAndStaysHidden(float x, float y, string key, string game)
    {
        Touch(x, y);
        // The first touch opens a store URL ending in the game id, adds 500 money and stores the
        // key. After a second touch and a reload the button stays hidden, so a third touch opens
        // nothing and pays nothing more.
        Assert.EndsWith("id=com.ObreRen." + game, Application.lastURL);
        Assert.Equal(500, PlayerPrefs.GetInt("playerMoney"));
        Assert.True(PlayerPrefs.HasKey(key));
        Touch(x, y);
        Levels.Load("mainMenu");
        Application.lastURL = null;
        Touch(x, y);
        Assert.Null(Application.lastURL);
        Assert.Equal(500, PlayerPrefs.GetInt("playerMoney"));
    }

    [Fact]
    public void PromoAddsToSavedMoney()
    {
        // Starting from 100, the promo adds 500 to reach 600 rather than replacing the saved
        // amount.
        PlayerPrefs.SetInt("playerMoney", 100);
        Touch(700, 100);
        Assert.Equal(600, PlayerPrefs.GetInt("playerMoney"));
    }

    [Fact]
    public void MusicPlaysAndAnotherClipFollows()
    {
        var music = Find<musicScript>();
        var source = music.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, music.musicClips);
        // After 250 frames a source must still be playing, so another clip follows a finished one.
        Frames(250);
        Assert.True(source.isPlaying);
    }
}

public class GarageTests : Play
{
    changeCarScript garage;

    void Open(int money)
    {
        // Money of 0 writes nothing and keeps whatever the test stored before.
        if (money > 0)
            PlayerPrefs.SetInt("playerMoney", money);
        Levels.Load("garage");
        Frames();
        garage = Find<changeCarScript>();
    }

    string Price { get { return garage.neededMoneyText.GetComponent<TextMesh>().text; } }

    [Theory]
    [InlineData(0, "010000")]
    [InlineData(1001, "011000")]
    [InlineData(2001, "011001")]
    [InlineData(3501, "011101")]
    [InlineData(5001, "111101")]
    [InlineData(8001, "111111")]
    public void MoneyUnlocksCars(int money, string flags)
    {
        Open(money);
        // The flags hold one character per car. The thresholds 1000, 2000, 3500, 5000 and 8000
        // each unlock one more car, and car 1 is open from the start.
        Assert.Equal(flags, PlayerPrefs.GetString("lockedCars"));
        Assert.Equal(money + "$", garage.playerMoneyText.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void SavedFlagsStayBelowEveryThreshold()
    {
        // Saved unlocks are kept even with no money.
        PlayerPrefs.SetString("lockedCars", "111111");
        Open(0);
        Assert.Equal("111111", garage.lockedCars);
    }

    [Fact]
    public void ArrowsAndTouchesBrowseWithWrapAround()
    {
        Open(0);
        // Left from car 0 wraps to 5 and right from 5 wraps to 0. The screen edges at (60, 360)
        // and (1200, 360) do the same, and only the shown car stays active.
        Key(KeyCode.LeftArrow);
        Assert.Equal(5, garage.carIndex);
        Key(KeyCode.RightArrow);
        Assert.Equal(0, garage.carIndex);
        Touch(60, 360);
        Assert.Equal(5, garage.carIndex);
        Touch(1200, 360);
        Assert.Equal(0, garage.carIndex);
        Assert.Equal(new[] { true, false, false, false, false, false }, garage.cars.Select(c => c.activeSelf));
    }

    [Fact]
    public void HeldTouchActsOnce()
    {
        Open(0);
        // The same touch set on two frames in a row still moves only one car.
        Input.touches = new[] { new Touch { position = new Vector2(1200, 360) } };
        Frames();
        Input.touches = new[] { new Touch { position = new Vector2(1200, 360) } };
        Frames();
        Assert.Equal(1, garage.carIndex);
    }

    [Fact]
    public void LockedCarShowsItsPriceAndNextStays()
    {
        Open(0);
        var prices = new string[6];
        // The increment step presses right after each price is read, so six presses bring car 0
        // back into view.
        for (int i = 0; i < 6; i++, Key(KeyCode.RightArrow))
            prices[i] = garage.lockedText.activeSelf ? Price : "open";
        Assert.Equal(new[] { "Price: 5000$", "open", "Price: 1000$", "Price: 3500$", "Price: 8000$", "Price: 2000$" }, prices);
        // Car 0 is locked, so neither the next touch nor N leaves the garage or saves carIndex.
        Touch(1200, 60);
        Key(KeyCode.N);
        Assert.Equal("garage", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("carIndex"));
    }

    [Fact]
    public void NextKeyWithoutTouchLeavesWithAnUnlockedCar()
    {
        Open(0);
        Key(KeyCode.RightArrow);
        // Car 1 is open, so N saves its index and loads track selection.
        Key(KeyCode.N);
        Assert.Equal(1, PlayerPrefs.GetInt("carIndex"));
        Assert.Equal("choseTrack", Application.loadedLevelName);
    }

    [Fact]
    public void NextAndPrevTouches()
    {
        Open(0);
        Touch(1200, 360);
        Touch(1200, 60);
        Assert.Equal("choseTrack", Application.loadedLevelName);
        Open(0);
        Touch(60, 60);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ShownCarTurnsEachPhysicsStep()
    {
        Open(0);
        Frames(9);
        // Nine frames turn the shown car to 10 degrees. With time scale 0, further frames leave it
        // at that angle.
        Assert.Equal(10, garage.cars[0].transform.eulerAngles.y, 3);
        Time.timeScale = 0;
        Frames(5);
        Assert.Equal(10, garage.cars[0].transform.eulerAngles.y, 3);
    }
}

public class TrackTests : Play
{
    public TrackTests() { Levels.Load("choseTrack"); Frames(); }

    [Theory]
    [InlineData(400, 450, 2)]
    [InlineData(900, 450, 1)]
    [InlineData(400, 200, 0)]
    [InlineData(900, 200, 3)]
    public void TileSavesItsTrackAndStartsTheRace(float x, float y, int location)
    {
        // Each tile stores its location index and loads the race.
        Touch(x, y);
        Assert.Equal(location, PlayerPrefs.GetInt("locationIndex"));
        Assert.Equal("loading", Application.loadedLevelName);
    }

    [Fact]
    public void BackReturnsToTheGarage()
    {
        Touch(60, 60);
        Assert.Equal("garage", Application.loadedLevelName);
    }
}
