// The start: plays the engine's part. It builds the main menu, then runs one frame per line of
// standard input and prints what the player would see after it. Input lines: "touch X Y",
// "key NAME", "axis VERTICAL HORIZONTAL", "hit CAR Z", or an empty line. The argument "android"
// runs it as on Android.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    static void Main(string[] args)
    {
        // Set before the first level, so the scripts find the platform from their first frame on.
        Application.platform = args.Contains("android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Levels.Load("mainMenu");
        string line;
        // Ends at the end of input, or once a script has called Application.Quit.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces are dropped, so an empty or blank line gives no words and only
            // advances a frame.
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            KeyCode key;
            float a = 0, b = 0;
            // True only for exactly three words whose last two parse as floats; a and b then hold
            // them.
            bool numbers = word.Length == 3 && float.TryParse(word[1], out a) && float.TryParse(word[2], out b);
            // A single touch that has just begun; Engine.Frame clears touches after the frame.
            if (numbers && word[0] == "touch")
                Input.touches = new[] { new Touch { position = new Vector2(a, b), phase = TouchPhase.Began } };
            else if (numbers && word[0] == "axis")
            {
                // Axes stay until the next axis line, while keys and touches last one frame.
                Input.axes["Vertical"] = a;
                Input.axes["Horizontal"] = b;
            }
            else if (numbers && word[0] == "hit")
                Levels.Hit((int)a, b);
            else if (word.Length == 2 && word[0] == "key" && Enum.TryParse(word[1], true, out key))
                Input.keysDown.Add(key);
            else if (word.Length > 0)
                Console.WriteLine("not understood: " + line);
            // Every line, understood or not, runs exactly one frame.
            Engine.Frame();
            Console.WriteLine(Status());
        }
    }

    static string Status()
    {
        var s = Application.loadedLevelName + " | money " + PlayerPrefs.GetInt("playerMoney");
        if (Application.lastURL != null)
            s += " | link " + Application.lastURL;
        if (Application.isQuitting)
            s += " | quit";
        // The first active AudioSource in creation order: the music on the menu, car 0's in the
        // arena.
        var music = Object.FindObjectOfType<AudioSource>();
        if (music != null && music.clip != null)
            s += " | music " + music.clip.name;
        var garage = Object.FindObjectOfType<changeCarScript>();
        if (garage != null)
            s += " | car " + garage.carIndex + (garage.isLocked ? " locked, " + garage.neededMoneyText.GetComponent<TextMesh>().text : " open");
        if (PlayerPrefs.HasKey("carIndex"))
            s += " | chosen car " + PlayerPrefs.GetInt("carIndex") + " track " + PlayerPrefs.GetInt("locationIndex");
        // The first car whose human flag is set; the figures below come from its first drive wheel
        // and first steering wheel.
        var car = Object.FindObjectsOfType<CarControl>().FirstOrDefault(c => c.human);
        if (car != null)
        {
            var wheel = car.wColDrive[0];
            s += string.Format(" | gear {0} rpm {1:0} motor {2:0.#} brake {3:0} steer {4:0.#} hp {5:0}{6}", car.currentGear, car.engineRPM, wheel.motorTorque, wheel.brakeTorque, car.wColSteer[0].steerAngle, car.hitPoints, car.isPaused ? " | paused" : "");
            var place = Object.FindObjectOfType<playerPlaceScript>();
            s += " | place " + place.place;
            // Checked in this order, so only the first visible result is named.
            var shown = new[] { place.playerWin, place.secondPlace, place.thirdPlace, place.playerLoose }.FirstOrDefault(t => t.gameObject.activeSelf);
            if (shown != null)
                s += " | " + shown.gameObject.name;
        }
        if (AudioSource.lastClipAtPoint != null)
            s += " | sound " + AudioSource.lastClipAtPoint.name;
        // Cleared after each report, so a sound shows only for the frame that played it.
        AudioSource.lastClipAtPoint = null;
        if (AdmobAd.Instance().shows > 0)
            s += " | ads shown " + AdmobAd.Instance().shows;
        return s;
    }
}
