/*
 * Runs the race level through the Play helpers, frame by frame. Each test loads the loading level,
 * lets frames run, then checks the wheel colliders, car state and place script that the game's
 * scripts set. Race finds the single human car and stores it in player, so any test that reads
 * player must call Race first. Input comes from axes, touches and keys, from wheel rpm written
 * with Spin, and from damage dealt with Levels.Hit. The asserted numbers fix the game's tuning
 * constants.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests : Play
{
    /// <summary>
    /// Set by Race. Tests that load the level without Race use Car(i) instead.
    /// </summary>
    CarControl player;

    /// <summary>
    /// A negative savedCar leaves the carIndex preference unwritten. One frame runs before the cars
    /// are searched, and Single throws unless exactly one listed car is human.
    /// </summary>
    void Race(int savedCar = -1)
    {
        if (savedCar >= 0)
            PlayerPrefs.SetInt("carIndex", savedCar);
        Levels.Load("loading");
        Frames();
        player = Find<playerPlaceScript>().cars.Select(c => c.GetComponent<CarControl>()).Single(c => c.human);
    }

    [Theory]
    [InlineData(-1, 0, 1, 2)]
    [InlineData(3, 3, 1, 2)]
    [InlineData(1, 1, 0, 4)]
    public void SavedCarIsThePlayersAndOtherGroupIsHidden(int saved, int human, int hiddenA, int hiddenB)
    {
        Race(saved);
        Assert.Equal(human, player.carIndex);
        // Checks all six car indices and expects exactly the two listed ones to be inactive, in
        // sorted order. With no saved car the player gets car 0, and cars 1 and 2 are hidden.
        Assert.Equal(new[] { hiddenA, hiddenB }, Enumerable.Range(0, 6).Where(i => !Car(i).gameObject.activeSelf).OrderBy(i => i).ToArray());
    }

    [Fact]
    public void DesktopAxesReachTheWheels()
    {
        Race();
        Axes(1, -1);
        Frames(2);
        // A full forward axis expects 250 * 3.5 / 2 = 437.5 motor torque on the first drive wheel,
        // and a horizontal axis of -1 expects -40 degrees of steer.
        Assert.Equal(250 * 3.5f / 2, player.wColDrive[0].motorTorque, 2);
        Assert.Equal(-40, player.wColSteer[0].steerAngle, 2);
    }

    [Theory]
    [InlineData(100, 100, 0, -40)]
    [InlineData(400, 100, 0, 40)]
    [InlineData(1100, 100, -437.5, 0)]
    [InlineData(1100, 400, 437.5, 0)]
    public void AndroidTouchZonesReachTheWheels(float x, float y, float motor, float steer)
    {
        // Set before Race. The axes below are both 1, yet the rows expect zero motor or -40 steer,
        // so on this platform the touch point alone decides motor and steer.
        Application.platform = RuntimePlatform.Android;
        Race();
        Axes(1, 1);
        Touch(x, y);
        Assert.Equal(motor, player.wColDrive[0].motorTorque, 2);
        Assert.Equal(steer, player.wColSteer[0].steerAngle, 2);
    }

    [Theory]
    [InlineData(100, -1)]
    [InlineData(-100, 1)]
    public void InputAgainstTravelBrakes(float rpm, float input)
    {
        Race();
        // The sign of the wheel rpm gives the direction of travel. Input against it (100 rpm with
        // -1, or -100 rpm with 1) expects 5000 brake torque and no motor torque on every wheel.
        Spin(player, rpm);
        Axes(input, 0);
        Frames(2);
        Assert.All(player.wColAll, w => Assert.Equal(5000, w.brakeTorque));
        Assert.All(player.wColAll, w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void GearsShiftWithAHoldBetween()
    {
        Race();
        // 1500 rpm shifts up to gear 1 within one frame. After a drop to 100 rpm the gear holds
        // through 40 frames and is back to 0 by frame 60.
        Spin(player, 1500);
        Frames();
        Assert.Equal(1, player.currentGear);
        Spin(player, 100);
        Frames(40);
        Assert.Equal(1, player.currentGear);
        Frames(20);
        Assert.Equal(0, player.currentGear);
    }

    [Fact]
    public void TorqueFollowsRpmAndIsCut()
    {
        Race();
        Spin(player, 1000);
        Frames(2);
        // At 1000 rpm the expected torque is 250 * 2800 / 4300 + 250, about 412.79.
        Assert.Equal(250f * 2800 / 4300 + 250, player.engineTorque, 2);
        // In gear 4 at 6000 rpm the torque is cut to 0.01. In gear 0, -100 rpm still gives the
        // full 250, while -300 rpm gives 0.
        player.currentGear = 4;
        Spin(player, 6000);
        Frames();
        Assert.Equal(0.01f, player.engineTorque, 4);
        player.currentGear = 0;
        Spin(player, -100);
        Frames(2);
        Assert.Equal(250, player.engineTorque);
        Spin(player, -300);
        Frames(2);
        Assert.Equal(0, player.engineTorque);
    }

    [Theory]
    [InlineData(0, 40)]
    [InlineData(200, 40 - 200 * 0.5f * 2 * 3.14f * 60 / 1000 / 3)]
    [InlineData(600, 10)]
    public void SteeringNarrowsWithSpeed(float rpm, float steer)
    {
        Race();
        // The rows expect 40 degrees at rest, 40 - 200 * 0.5 * 2 * 3.14 * 60 / 1000 / 3 ≈ 27.44 at
        // 200 rpm, and a floor of 10 at 600 rpm.
        Spin(player, rpm);
        Frames();
        Assert.Equal(steer, player.steer, 2);
    }

    [Fact]
    public void GripFallsWithSpeedAndSlide()
    {
        Race();
        var wheel = player.wColDrive[0];
        // Grip starts at 1500 sideways and 2500 forward. At 100 rpm with velocity (10, 0, 5) it
        // drops to 200 and 225, and at (20, 0, 20) both values reach 100.
        Assert.Equal(1500, wheel.sidewaysFriction.extremumValue);
        Assert.Equal(2500, wheel.forwardFriction.extremumValue);
        Spin(player, 100);
        player.rigidbody.velocity = new Vector3(10, 0, 5);
        Frames();
        Assert.Equal(200, wheel.sidewaysFriction.extremumValue, 2);
        Assert.Equal(225, wheel.forwardFriction.extremumValue, 2);
        player.rigidbody.velocity = new Vector3(20, 0, 20);
        Frames();
        Assert.Equal(100, wheel.sidewaysFriction.extremumValue, 2);
        Assert.Equal(100, wheel.forwardFriction.extremumValue, 2);
    }

    [Fact]
    public void HitCostsByDistanceSparksAndWidensTheBar()
    {
        Race();
        // A hit of -2 expects 960 hit points, an 8-pixel health bar and one spark object that is
        // gone 60 frames later. The second hit, with -0.5 as its third argument, costs nothing.
        Levels.Hit(0, -2);
        Frames();
        Assert.Equal(960, player.hitPoints);
        Assert.Equal(8, player.healthBarColor.pixelInset.width);
        Assert.Single(Object.FindObjectsOfType<destroySkidmark>());
        Frames(60);
        Assert.Empty(Object.FindObjectsOfType<destroySkidmark>());
        Levels.Hit(0, -2, -0.5f);
        Assert.Equal(960, player.hitPoints);
    }

    [Fact]
    public void SmokeThenDeath()
    {
        Race();
        // A -80 hit shows smoke without fire. A further -20 kills the car, which then shows fire
        // and brakes every wheel at 5000.
        Levels.Hit(0, -80);
        Frames();
        Assert.True(player.smoke.activeSelf);
        Assert.False(player.fire.activeSelf);
        Levels.Hit(0, -20);
        Frames(2);
        Assert.False(player.isAlife);
        Assert.True(player.fire.activeSelf);
        Assert.All(player.wColAll, w => Assert.Equal(5000, w.brakeTorque));
    }

    [Fact]
    public void DeadBotLowersThePlaceOnce()
    {
        Race();
        // Hitting bot 3 again after it is wrecked must lower the place only once, leaving it at 3.
        Levels.Hit(3, -100);
        Frames();
        Levels.Hit(3, -100);
        Frames();
        Assert.Equal(3, Find<playerPlaceScript>().place);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Race();
        // Escape sets time scale 0 and widens the pause menu to 1280 pixels. While paused a
        // forward axis gives no torque; a second Escape restores scale 1, hides the menu and lets
        // torque through again.
        Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(player.isPaused);
        Assert.Equal(1280, player.pausedMenu.pixelInset.width);
        Axes(1, 0);
        Frames(2);
        Assert.Equal(0, player.wColDrive[0].motorTorque);
        Key(KeyCode.Escape);
        Frames();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, player.pausedMenu.pixelInset.width);
        Assert.NotEqual(0, player.wColDrive[0].motorTorque);
    }

    [Theory]
    [InlineData(590, 100, null, 0)]
    [InlineData(790, 100, "loading", 1)]
    [InlineData(1210, 500, "garage", 1)]
    public void AndroidPauseMenu(float x, float y, string level, int ads)
    {
        Application.platform = RuntimePlatform.Android;
        Race();
        int shown = AdmobAd.Instance().shows;
        // The touch at (1230, 670) pauses the race. Clearing loadedLevelName lets the first row
        // show that its touch resumes without loading a level, while the other rows load a level
        // and show one ad.
        Touch(1230, 670);
        Assert.True(player.isPaused);
        Application.loadedLevelName = null;
        Touch(x, y);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(shown + ads, AdmobAd.Instance().shows);
    }

    [Theory]
    [InlineData(3, "you win", 150)]
    [InlineData(2, "second place", 100)]
    [InlineData(1, "third place", 50)]
    [InlineData(0, "you lose", 0)]
    public void ResultPaysOnceAndATouchReturnsToTheGarage(int wrecked, string shown, int prize)
    {
        Race();
        var place = Find<playerPlaceScript>();
        // Wrecks the first `wrecked` bots out of 3, 4 and 5. With fewer than three wrecked, the
        // player car is wrecked too, so exactly one result text should be active, and its matching
        // prize paid.
        foreach (int bot in new[] { 3, 4, 5 }.Take(wrecked))
            Levels.Hit(bot, -100);
        if (wrecked < 3)
            Levels.Hit(0, -100);
        Frames(3);
        Assert.Equal(new[] { shown }, new[] { place.playerWin, place.secondPlace, place.thirdPlace, place.playerLoose }.Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
        Assert.Equal(prize, PlayerPrefs.GetInt("playerMoney"));
        int ads = AdmobAd.Instance().shows;
        // Two fingers, and the garage loads a frame later, as an asynchronous load may.
        var load = Engine.loadLevel;
        // The replacement restores the original loader on its first call and only queues the
        // level. The second frame therefore runs before the load, and must not pay the prize or
        // show an ad again.
        Engine.loadLevel = level => { Engine.loadLevel = load; Application.levelToLoad = level; };
        // Two touches at once, kept in place for both frames.
        Input.touches = new[] { new Touch { position = new Vector2(100, 100) }, new Touch { position = new Vector2(900, 100) } };
        Frames(2);
        Assert.Equal(prize, PlayerPrefs.GetInt("playerMoney"));
        Assert.Equal(ads + 1, AdmobAd.Instance().shows);
        Assert.Equal("garage", Application.loadedLevelName);
    }

    [Fact]
    public void BotSteersTowardItsTarget()
    {
        Levels.Load("loading");
        var bot = Car(3);
        var mark = new GameObject("mark");
        mark.transform.position = bot.transform.position + new Vector3(10, 0, 10);
        // A single mark at offset (10, 0, 10) expects a steer input of 0.7071, full torque, and 40
        // * 0.7071 degrees on the steering wheel.
        bot.target = new[] { mark };
        bot.randomTargets = false;
        Frames();
        Assert.Equal(0.7071f, bot.inputSteer, 3);
        Assert.Equal(1, bot.inputTorque);
        Assert.Equal(40 * 0.7071f, bot.wColSteer[0].steerAngle, 2);
    }

    [Fact]
    public void DerbyBotPicksALiveCarWhenClose()
    {
        // A fixed seed makes the bot's random choice repeat. With dead car 4 close by and live car
        // 5 thirty units to the side, the bot is expected to steer at 1 toward car 5.
        Random.InitState(1);
        Levels.Load("loading");
        var bot = Car(3);
        Car(4).transform.position = bot.transform.position + new Vector3(0, 0, 2);
        Car(4).isAlife = false;
        Car(5).transform.position = bot.transform.position + new Vector3(30, 0, 0);
        bot.target = new[] { Car(4).gameObject };
        Frames();
        bot.target = new[] { Car(4).gameObject, Car(5).gameObject };
        Frames(2);
        Assert.Equal(1, bot.inputSteer, 3);
    }

    [Fact]
    public void StuckBotReversesAfterStopCount()
    {
        Race();
        var bot = Car(5);
        // Car 5 is not yet reversing after 140 frames. By frame 160 it reverses with torque input
        // -1 and negative motor torque, and by frame 320 it has stopped reversing.
        Frames(140);
        Assert.False(bot.isRear);
        Frames(20);
        Assert.True(bot.isRear);
        Assert.Equal(-1, bot.inputTorque);
        Assert.True(bot.wColDrive[0].motorTorque < 0);
        Frames(160);
        Assert.False(bot.isRear);
    }

    [Fact]
    public void RacerFollowsWaypointsAndCountsLaps()
    {
        Levels.Load("loading");
        var bot = Car(3);
        var first = new GameObject("waypoint 1");
        var second = new GameObject("waypoint 2");
        // The first waypoint sits 0.5 away on z, so the bot reaches it at once and steers at 1
        // toward the second. Moving the second waypoint onto the first then completes a lap and
        // raises the static lap count.
        first.transform.position = bot.transform.position + new Vector3(0, 0, 0.5f);
        second.transform.position = bot.transform.position + new Vector3(10, 0, 0);
        bot.target = new[] { first, second };
        bot.randomTargets = false;
        int laps = CarControl.lap;
        Frames(2);
        Assert.Equal(1, bot.inputSteer, 3);
        second.transform.position = first.transform.position;
        Frames();
        Assert.Equal(laps + 1, CarControl.lap);
    }
}
