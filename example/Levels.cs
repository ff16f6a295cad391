// Builds each level that the scripts load by name, in code, with the public fields set as the
// engine's inspector would, and delivers what physics would report to the cars.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Every builder relies on Load having emptied Engine.objects first and on each new GameObject
/// adding itself there, so the scripts see only one level's objects, in the order created here.
/// </summary>
public static class Levels
{
    public static void Load(string level)
    {
        // Set on every load, so that a level a script asks for with Application.LoadLevel is built
        // by this method when the engine's frame ends.
        Engine.loadLevel = Load;
        // Only the objects go; PlayerPrefs stay, so money and the chosen car outlast the change.
        Engine.objects.Clear();
        Application.loadedLevelName = level;
        switch (level)
        {
            case "mainMenu": MainMenu(); break;
            case "garage": Garage(); break;
            case "choseTrack": ChoseTrack(); break;
            // Scripts ask for "loading", and it builds the arena directly.
            case "loading": Arena(); break;
            // Engine.Frame calls this at the end of a frame, so an unknown name propagates out of
            // the frame to the host.
            default: throw new ArgumentException("no level " + level);
        }
    }

    public static void MainMenu()
    {
        var menu = new GameObject("main menu").AddComponent<mainMenuScript>();
        menu.mainTexture = Texture("background");
        menu.playButton = Texture("play");
        menu.playButton.gameObject.AddComponent<buttonControl>();
        menu.optionsButton = Texture("options");
        menu.exitButton = Texture("exit");
        menu.button4x4 = Texture("4x4");
        menu.buttonSpeed = Texture("speed");
        menu.buttonCity = Texture("city");
        menu.buttonTrial = Texture("trial");
        var music = new GameObject("music");
        music.AddComponent<AudioSource>();
        // Two clips, "menu music 1" of 3 seconds and "menu music 2" of 4; at 0.02 s a frame the
        // first counts as playing for 150 frames.
        music.AddComponent<musicScript>().musicClips = Clips("menu music", 3, 4);
    }

    public static void Garage()
    {
        var garage = new GameObject("garage").AddComponent<changeCarScript>();
        // Six bare objects, "car 0" to "car 5", with only a Transform each.
        garage.cars = Enumerable.Range(0, 6).Select(i => new GameObject("car " + i)).ToArray();
        garage.buttonLeft = Texture("left");
        garage.buttonRight = Texture("right");
        garage.buttonPrev = Texture("prev");
        garage.buttonNext = Texture("next");
        garage.footerUp = Texture("header");
        garage.footerBottom = Texture("footer");
        garage.lockedText = new GameObject("locked");
        // These carry a TextMesh; the host prints the price from neededMoneyText's.
        garage.playerMoneyText = Text("money");
        garage.neededMoneyText = Text("price");
    }

    public static void ChoseTrack()
    {
        var tracks = new GameObject("track choice").AddComponent<choseMapScript>();
        tracks.footerUp = Texture("header");
        tracks.footerBottom = Texture("footer");
        tracks.scene1 = Texture("track 1");
        tracks.scene2 = Texture("track 2");
        tracks.scene3 = Texture("track 3");
        tracks.scene4 = Texture("track 4");
        tracks.buttonBack = Texture("back");
        tracks.mainTexture = Texture("background");
    }

    // The derby arena: six cars that chase each other, the race result, the cameras and a trailer.
    public static void Arena()
    {
        // One texture per name in this order; the indexes below depend on it, and all six cars
        // share these same objects.
        var hud = new[] { "up", "down", "left", "right", "health bar", "health", "pause", "paused menu", "exit", "play", "restart" }.Select(Texture).ToArray();
        var sparks = new GameObject("sparks");
        sparks.AddComponent<destroySkidmark>();
        // Inactive, so the engine sends its destroySkidmark no calls; a clone made from it with
        // Object.Instantiate is active.
        sparks.SetActive(false);
        var cars = new GameObject[6];
        for (int i = 0; i < cars.Length; i++)
        {
            var car = cars[i] = new GameObject("car " + i);
            // Cars lie along x at 10-unit steps: car 0 at -25, car 5 at 25, all at y 0 and z 0.
            car.transform.position = new Vector3(i * 10 - 25, 0, 0);
            car.AddComponent<Rigidbody>().mass = 1500;
            car.AddComponent<AudioSource>();
            var control = car.AddComponent<CarControl>();
            control.carIndex = i;
            control.sparks = sparks;
            control.gearRatio = new[] { 3.5f, 2.5f, 1.8f, 1.3f, 1f };
            control.buttonUp = hud[0];
            control.buttonDown = hud[1];
            control.buttonLeft = hud[2];
            control.buttonRight = hud[3];
            control.healthBar = hud[4];
            control.healthBarColor = hud[5];
            control.buttonPause = hud[6];
            control.pausedMenu = hud[7];
            control.pauseExitButton = hud[8];
            control.pausePlayButton = hud[9];
            control.pauseRestartButton = hud[10];
            control.COM = Child(car, "COM", 0, -0.5f, 0).transform;
            control.PoV = Child(car, "PoV", 0, 1, 0).transform;
            control.fire = Child(car, "fire", 0, 1, 1);
            control.fire.SetActive(false);
            control.smoke = Child(car, "smoke", 0, 1, 1);
            control.smoke.SetActive(false);
            // Wheels returns the front pair first (z 1.5), then the rear pair (z -1.5), so the
            // first two steer and the last two drive.
            control.wColAll = Wheels(car);
            control.wColSteer = control.wColAll.Take(2).ToArray();
            control.wColDrive = control.wColAll.Skip(2).ToArray();
            // A plain Collider and three 1-second clips, "crash 1" to "crash 3"; Hit finds this
            // child through its parent.
            var crash = Child(car, "crash sounds", 0, 0, 0);
            crash.AddComponent<Collider>();
            crash.AddComponent<crashSounds>().sounds = Clips("crash", 1, 1, 1);
        }
        var result = new GameObject("player place").AddComponent<playerPlaceScript>();
        // A second pass, because each car's targets are the other five, which must all exist
        // first.
        foreach (var car in cars)
        {
            var control = car.GetComponent<CarControl>();
            control.target = cars.Where(other => other != car).ToArray();
            control.playerPlace = result.gameObject;
        }
        result.cars = cars;
        result.playerLoose = Texture("you lose");
        result.playerWin = Texture("you win");
        result.secondPlace = Texture("second place");
        result.thirdPlace = Texture("third place");
        // All four start hidden; the host names the first one that is active.
        foreach (var texture in new[] { result.playerLoose, result.playerWin, result.secondPlace, result.thirdPlace })
            texture.gameObject.SetActive(false);

        var follow = new GameObject("follow camera");
        var followCamera = follow.AddComponent<Camera>();
        follow.AddComponent<followTargetCar>();
        follow.AddComponent<setTargetCar>().cars = cars;
        var map = new GameObject("map camera");
        // Only the follow camera starts enabled; cameraControl gets the two in this order, follow
        // then map.
        map.AddComponent<Camera>().enabled = false;
        map.AddComponent<miniMapCameraControl>();
        new GameObject("cameras").AddComponent<cameraControl>().cameras = new[] { follow, map };
        var select = new GameObject("select car").AddComponent<selectCarScript>();
        select.cars = cars;
        select.camera = followCamera;

        var trailer = new GameObject("trailer");
        // Same x as car 0, six units behind it along z.
        trailer.transform.position = new Vector3(-25, 0, -6);
        trailer.AddComponent<Rigidbody>();
        var hitch = trailer.AddComponent<TrailerControl>();
        hitch.COM = Child(trailer, "COM", 0, -0.5f, 0).transform;
        // Three units ahead of the trailer's origin; the tests expect it to settle at local y -0.5
        // unhitched and 0 hitched.
        hitch.support = Child(trailer, "support", 0, 0, 3);
        hitch.supportLength = 0.5f;
        hitch.wColAll = Wheels(trailer);
        hitch.isConnected = true;
    }

    // What physics reports when something strikes car `index` at its local point (0, y, z) at
    // speed 5: the collision, and an entry into the car's crash-sound trigger.
    public static void Hit(int index, float z, float y = 0)
    {
        // Searches active objects only; with no such car, as outside the arena, nothing happens.
        var car = Object.FindObjectsOfType<CarControl>().FirstOrDefault(c => c.carIndex == index);
        if (car == null)
            return;
        // The offset turns with the car: a car rotated 90° about y and struck at z 2 gets its
        // contact 2 units along world +x.
        var contact = new ContactPoint { point = car.transform.position + car.transform.rotation * new Vector3(0, y, z) };
        // The relative velocity is (0, 0, 5) in world space whatever the car's heading; the
        // message reaches only behaviours on the car's own object.
        car.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 5), contacts = new[] { contact } });
        // The trigger entry carries no argument; First throws if the car has no crash child.
        Object.FindObjectsOfType<crashSounds>().First(s => s.transform.parent == car.transform).gameObject.SendMessage("OnTriggerEnter");
    }

    static GUITexture Texture(string name)
    {
        var texture = new GameObject(name).AddComponent<GUITexture>();
        // Screen fractions: on the engine's 1280 by 720 screen this is (640, 360), the point
        // pixelInset is measured from.
        texture.transform.position = new Vector3(0.5f, 0.5f, 0);
        return texture;
    }

    static GameObject Text(string name)
    {
        var text = new GameObject(name);
        text.AddComponent<TextMesh>();
        return text;
    }

    static AudioClip[] Clips(string name, params float[] lengths)
    {
        // One clip per length, numbered from 1: Clips("crash", 1, 1, 1) gives "crash 1" to "crash
        // 3".
        return lengths.Select((length, i) => new AudioClip { name = name + " " + (i + 1), length = length }).ToArray();
    }

    static GameObject Child(GameObject parent, string name, float x, float y, float z)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        // The offset is local, so it moves and turns with the parent.
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    static WheelCollider[] Wheels(GameObject body)
    {
        // Wheel 0 at (-1, 0, 1.5), 1 at (1, 0, 1.5), 2 at (-1, 0, -1.5), 3 at (1, 0, -1.5).
        return new[] { -1, 1, -1, 1 }.Select((x, i) => Child(body, "wheel " + i, x, 0, i < 2 ? 1.5f : -1.5f).AddComponent<WheelCollider>()).ToArray();
    }
}
