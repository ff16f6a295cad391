/*
 * Runs the garage screen. At start it reads the saved money, writes a string of '0'/'1' unlock
 * flags into PlayerPrefs by money threshold, sizes the HUD textures from the screen and shows only
 * the current car. Each frame ChangeCar reads the arrow keys and the first touch, moves carIndex
 * with wrap-around, activates only that car and shows a price when its flag is '0', while
 * FixedUpdate spins the shown car. Next saves carIndex and loads track selection only for an
 * unlocked car, and Prev returns to the main menu.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class changeCarScript : MonoBehaviour
{
    public GameObject[] cars;
    public GUITexture buttonLeft;
    public GUITexture buttonRight;
    public GUITexture buttonPrev;
    public GUITexture buttonNext;
    public GUITexture footerUp;
    public GUITexture footerBottom;
    public Vector2 touchCoord; 
    public int carIndex;
    public bool isTouched;
    public GameObject lockedText;
    public string lockedCars;
    public int playerMoney;
    public GameObject playerMoneyText;
    public GameObject neededMoneyText;
    public bool isLocked = true;
    void Start()
    {
        if (PlayerPrefs.HasKey("playerMoney"))
        {
            playerMoney = PlayerPrefs.GetInt("playerMoney");
        }
        else
        {
            PlayerPrefs.SetInt("playerMoney", 0);
        }

        #region LockedCars
        // The thresholds run in order and each later one overwrites the string, so the highest
        // passed threshold wins: 4000 money passes 1000, 2000 and 3500 and ends at "011101". Money
        // must be strictly above a threshold, so exactly 1000 unlocks nothing new.
        if (playerMoney > 1000)
        {
            PlayerPrefs.SetString("lockedCars", "011000");
        }
        if (playerMoney > 2000)
        {
            PlayerPrefs.SetString("lockedCars", "011001");
        }
        if (playerMoney > 3500)
        {
            PlayerPrefs.SetString("lockedCars", "011101");
        }
        if (playerMoney > 5000)
        {
            PlayerPrefs.SetString("lockedCars", "111101");
        }
        if (playerMoney > 8000)
        {
            PlayerPrefs.SetString("lockedCars", "111111");
        }

        // A player with no saved string who passed no threshold gets the default, where only index
        // 1 is open. A string already saved is kept even when money is below every threshold.
        if (!PlayerPrefs.HasKey("lockedCars"))
        {
            PlayerPrefs.SetString("lockedCars", "010000");
        }
        if (PlayerPrefs.HasKey("lockedCars"))
        {
            // lockedCars holds one flag character per car index, and ChangeCar indexes it with
            // carIndex, so it must be at least as long as cars.
            lockedCars = PlayerPrefs.GetString("lockedCars");
        }

        #endregion

        playerMoneyText.GetComponent<TextMesh>().text = playerMoney.ToString() + "$" ;

        var pos = footerBottom.transform.position;
        pos.z = -1;
        footerBottom.transform.position = pos;
        // Sizes are derived from Screen.width, so the header keeps its 0.268 height-to-width
        // ratio: on a 1280-wide screen it is 896 by about 240.
        footerUp.pixelInset = new Rect(Screen.width / 2 - Screen.width * 0.7f, Screen.height / 2 - Screen.width * 0.7f * 0.268f, Screen.width * 0.7f, Screen.width * 0.7f * 0.268f);
        footerBottom.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.width * 0.19f);
        buttonLeft.pixelInset = new Rect(-Screen.width / 2 + 22, -50, 100, 100);
        buttonRight.pixelInset = new Rect(Screen.width / 2 - 150, -50, 100, 100);
        buttonPrev.pixelInset=new Rect(-Screen.width/2+22,-Screen.height/2+22,128,128);
        buttonNext.pixelInset = new Rect(Screen.width / 2 - 150, -Screen.height / 2 + 22, 128, 128);

        #region startCar
        // All cars are hidden and only carIndex is shown, so carIndex must be a valid index into
        // cars.
        for (int i = 0; i < cars.Length; i++)
        {
                cars[i].SetActive(false);
        }
        cars[carIndex].SetActive(true);

        #endregion
    }

    // Update is called once per frame
    void Update()
    {
        ChangeCar();
    }

    void FixedUpdate()
    {
        RotateCar();

    }

    public void RotateCar()
    {
        // Turns the shown car one degree per physics step.
        cars[carIndex].transform.Rotate(0, 1f, 0);
    }

    public void ChangeCar()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (carIndex < cars.Length - 1)
            {
                carIndex++;
            }
            else
            {
                carIndex = 0;
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (carIndex > 0)
            {
                carIndex--;
            }
            else
            {
                carIndex = cars.Length - 1;
            }
        }
        if (Input.GetKeyDown("n"))
        {
            Next();
        }
        // isTouched makes a touch act once: it is set after the first touch is handled and cleared
        // only when no fingers are down, so a held finger does not keep changing cars.
        if (!isTouched && Input.touchCount > 0)
        {
            touchCoord = Input.GetTouch(0).position;
            // The left arrow's hit area is x 22 to 150 and within 64 pixels of mid-height; the
            // right arrow mirrors it from the right edge.
            if (touchCoord.x > 22 && touchCoord.x < 150 && touchCoord.y > Screen.height / 2 - 64 && touchCoord.y < Screen.height / 2 + 64)
            {
                if (carIndex > 0)
                {
                    carIndex--;
                }
                else
                {
                    carIndex = cars.Length - 1;
                }
            }
            touchCoord = Input.GetTouch(0).position;
            if (touchCoord.x > Screen.width - 150 && touchCoord.x < Screen.width - 22 && touchCoord.y > Screen.height / 2 - 64 && touchCoord.y < Screen.height / 2 + 64)
            {
                if (carIndex < cars.Length - 1)
                {
                    carIndex++;
                }
                else
                {
                    carIndex = 0;
                }
            }
            touchCoord = Input.GetTouch(0).position;
            // The bottom corners (y 22 to 102) trigger Prev on the left and Next on the right.
            if (touchCoord.x > 22 && touchCoord.x < 150 && touchCoord.y > 22 && touchCoord.y < 102)
            {
                Prev();
            }
            touchCoord = Input.GetTouch(0).position;
            if (touchCoord.x > Screen.width - 150 && touchCoord.x < Screen.width - 22 && touchCoord.y > 22 && touchCoord.y < 102)
            {
                Next();
            }
            isTouched = true;
        }
        if (Input.touchCount == 0)
        {
            isTouched = false;
        }

        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);
        }
        cars[carIndex].SetActive(true);
        #region checkLockedCars
        char[] chars = lockedCars.ToCharArray();
        // A '0' flag marks the car locked and shows its price. These prices match the thresholds
        // in Start: index 2 unlocks above 1000, 5 above 2000, 3 above 3500, 0 above 5000 and 4
        // above 8000. Index 1 has no price branch, and every string written in Start has '1' at
        // that position.
        if (chars[carIndex].Equals('0'))
        {
            lockedText.SetActive(true);
            isLocked = true;
            if (carIndex == 0)
            {
                neededMoneyText.GetComponent<TextMesh>().text = "Price: 5000$";
            }
            if (carIndex == 2)
            {
                neededMoneyText.GetComponent<TextMesh>().text = "Price: 1000$";
            }
            if (carIndex == 3)
            {
                neededMoneyText.GetComponent<TextMesh>().text = "Price: 3500$";
            }
            if (carIndex == 4)
            {
                neededMoneyText.GetComponent<TextMesh>().text = "Price: 8000$";
            }
            if (carIndex == 5)
            {
                neededMoneyText.GetComponent<TextMesh>().text = "Price: 2000$";
            }
        }
        else
        {
            lockedText.SetActive(false);
            isLocked = false;
            neededMoneyText.GetComponent<TextMesh>().text = string.Empty;
        }
        #endregion
    }

    public void Next()
    {    
        // ChangeCar refreshes isLocked every frame, so leaving the garage depends on the car
        // currently on screen; the carIndex saved here is what setTargetCar reads later.
        if (!isLocked)
        {
            PlayerPrefs.SetInt("carIndex", carIndex);
            Application.LoadLevelAsync("choseTrack");
        }
    }

    public void Prev()
    {
        Application.LoadLevel("mainMenu");
    }

}
