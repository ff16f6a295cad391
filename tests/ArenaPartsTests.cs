/*
 * Checks the parts of the derby arena besides the cars' driving: the trailer's brakes, grip and
 * support, the follow camera, camera switching, the map view and crash sounds. Each test starts
 * from an arena built with car index 3 saved. It drives frames and input through helpers of the
 * Play base and reads the fields the scripts set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaPartsTests : Play
{
    TrailerControl trailer;
    Transform follow;

    public ArenaPartsTests()
    {
        // Saved before the arena is built, so the camera scripts find it when they first run.
        PlayerPrefs.SetInt("carIndex", 3);
        Levels.Load("loading");
        trailer = Find<TrailerControl>();
        follow = Find<followTargetCar>().transform;
    }

    [Fact]
    public void HitchedTrailerTakesTheVerticalAxisAndBrakesAgainstTravel()
    {
        // Pulling back while the wheel rolls forward at rpm 100 gives every wheel the full brake
        // of 5000; pushing forward leaves 50.
        Axes(-1, 0);
        trailer.wColAll[0].rpm = 100;
        Frames();
        Assert.Equal(-1, trailer.inputTorque);
        Assert.All(trailer.wColAll, w => Assert.Equal(5000, w.brakeTorque));
        Axes(1, 0);
        Frames();
        Assert.All(trailer.wColAll, w => Assert.Equal(50, w.brakeTorque));
        // Once unhitched, the trailer's input torque no longer follows the axis: with the axis at
        // 0 it is 1.
        trailer.isConnected = false;
        Axes(0, 0);
        Frames();
        Assert.Equal(1, trailer.inputTorque);
    }

    [Fact]
    public void TrailerGripFromSpeedAndSlide()
    {
        Frames();
        Assert.Equal(2500, trailer.wColAll[0].sidewaysFriction.extremumValue);
        // The rpm at which a wheel of radius 0.5 rolls at 10 km/h (speed = rpm · 2πr · 60 / 1000),
        // about 53.1: grip falls from 2500 at rest to 250.
        trailer.wColAll[0].rpm = 10 / (0.5f * 2 * 3.14f * 60 / 1000);
        Frames();
        Assert.Equal(250, trailer.wColAll[1].sidewaysFriction.extremumValue, 2);
        // A sideways velocity of 10 then lowers grip further, to 200, both sideways and forward.
        trailer.rigidbody.velocity = new Vector3(10, 0, 0);
        Axes(1, 0);
        Frames();
        Assert.Equal(200, trailer.wColAll[1].sidewaysFriction.extremumValue, 2);
        Assert.Equal(200, trailer.wColAll[1].forwardFriction.extremumValue, 2);
    }

    [Fact]
    public void SupportLowersUnhitchedAndRisesHitched()
    {
        trailer.isConnected = false;
        Frames(10);
        // The support drops 0.01 a frame, so 10 frames give -0.1, and it stops at -0.5.
        Assert.Equal(-0.1f, trailer.support.transform.localPosition.y, 3);
        Frames(100);
        Assert.Equal(-0.5f, trailer.support.transform.localPosition.y, 1);
        trailer.isConnected = true;
        Frames(100);
        Assert.Equal(0, trailer.support.transform.localPosition.y, 1);
    }

    [Fact]
    public void FollowCameraTrailsAndFacesTheSavedCar()
    {
        var car = Car(3).transform;
        car.rotation = Quaternion.Euler(0, 90, 0);
        // 300 frames at 0.02 s are 6 seconds, long enough for the camera to settle 4 units behind
        // the car's forward (+x after the 90° turn) and at height 1.5.
        Frames(300);
        Assert.Same(car, follow.GetComponent<followTargetCar>().target);
        Assert.Equal(car.position.x - 4, follow.position.x, 1);
        Assert.Equal(car.position.z, follow.position.z, 1);
        Assert.Equal(1.5f, follow.position.y, 1);
        var facing = follow.rotation * Vector3.forward;
        var toCar = car.position - follow.position;
        // Only x and y of the camera's facing are checked against the unit direction to the car.
        Assert.Equal(toCar.x / toCar.magnitude, facing.x, 3);
        Assert.Equal(toCar.y / toCar.magnitude, facing.y, 3);
    }

    [Fact]
    public void SetTargetCarAimsAtTheSavedCar()
    {
        // With the selector gone, only setTargetCar is left to pick the target.
        Object.Destroy(Find<selectCarScript>().gameObject);
        Frames();
        Assert.Same(Car(3).transform, follow.GetComponent<followTargetCar>().target);
    }

    [Fact]
    public void SelectCarScriptAimsAtTheSavedCar()
    {
        // setTargetCar gets the cars reversed, so position 3 in its list is car 2, and car 3 can
        // only come from selectCarScript.
        follow.GetComponent<setTargetCar>().cars = Find<selectCarScript>().cars.Reverse().ToArray();
        Frames();
        Assert.Same(Car(3).transform, follow.GetComponent<followTargetCar>().target);
    }

    [Fact]
    public void CCyclesTheCameras()
    {
        var cameras = Find<cameraControl>().cameras;
        Frames();
        Key(KeyCode.C);
        // One press moves from the follow camera to the map camera, the next back.
        Assert.Equal(new[] { false, true }, cameras.Select(c => c.camera.enabled));
        Key(KeyCode.C);
        Assert.Equal(new[] { true, false }, cameras.Select(c => c.camera.enabled));
    }

    [Fact]
    public void MShowsTheMapAndStopsTime()
    {
        var map = Find<miniMapCameraControl>().camera;
        Key(KeyCode.M);
        Assert.True(map.enabled);
        Assert.Equal(0, Time.timeScale);
        // The map view also stops time and is 700 pixels wide.
        Assert.Equal(700, map.pixelRect.width);
        Key(KeyCode.M);
        Assert.False(map.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CrashTriggerPlaysOneOfTheCarsClips()
    {
        // One frame first so that every behaviour has run Start before the hit.
        Frames();
        Levels.Hit(3, 0);
        var crash = Object.FindObjectsOfType<crashSounds>().Single(s => s.transform.parent == Car(3).transform);
        Assert.Contains(AudioSource.lastClipAtPoint, crash.sounds);
    }
}
