/*
 * Lays out the map selection screen from the screen size. Each touch that begins on one of four
 * scene tiles saves a location index and loads the loading scene, and a touch on the back button
 * returns to the garage. The saved index is not the tile number: scene1 stores 2, scene2 stores 1,
 * scene3 stores 0 and scene4 stores 3.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class choseMapScript : MonoBehaviour {
    public GUITexture footerUp;
    public GUITexture footerBottom;
    public GUITexture scene1;
    public GUITexture scene2;
    public GUITexture scene3;
    public GUITexture scene4;
    public GUITexture buttonBack;
    public GUITexture mainTexture;
    public Vector2 touchCoord;
    public bool isTouched;
	// Use this for initialization
	void Start () {
        var pos = mainTexture.transform.position;
        pos.z = -1;
        mainTexture.transform.position = pos;
	    // A z of -1 and a full-screen inset place the background behind the textures that have
	    // higher z.
	    mainTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
        footerUp.pixelInset = new Rect(Screen.width / 2 - Screen.width * 0.7f, Screen.height / 2 - Screen.width * 0.7f * 0.268f, Screen.width * 0.7f, Screen.width * 0.7f * 0.268f);
        footerBottom.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.width * 0.19f);

        // Tiles are squares a sixth of the screen width across. On 1280x720, scene1 starts at x
        // -320 and scene2 at 320 - 120 = 200, each about 213 wide.
        scene1.pixelInset =new Rect(-Screen.width/4,Screen.height/24,Screen.width/6,Screen.width/6);
        scene2.pixelInset = new Rect(Screen.width / 4-Screen.height/6, Screen.height / 24, Screen.width / 6, Screen.width / 6);
        scene3.pixelInset = new Rect(-Screen.width / 4, -Screen.width / 6, Screen.width / 6, Screen.width / 6);
        scene4.pixelInset = new Rect(Screen.width / 4 - Screen.height / 6, -Screen.width / 6, Screen.width / 6, Screen.width / 6);
        var posButton=buttonBack.transform.position;
        // A z of 1 draws the back button above the background, which sits at z -1.
        posButton.z = 1;
        buttonBack.transform.position = posButton;
        buttonBack.pixelInset = new Rect(-Screen.width / 2 + 22, -Screen.height / 2 + 22, 128, 128);
	}
	
	// Update is called once per frame
	void Update () {
	    for(int i=0;i<Input.touchCount;i++)
        {
            Touch touch = Input.touches[i];
            // Only the Began phase counts, so a finger held on a tile fires once rather than every
            // frame.
            if (touch.phase == TouchPhase.Began)
            {
                if (scene1.HitTest(touch.position))
                {
                    PlayerPrefs.SetInt("locationIndex", 2);
                    Application.LoadLevel("loading");
                }
            }
            if (touch.phase == TouchPhase.Began)
            {
                if (scene2.HitTest(touch.position))
                {
                    PlayerPrefs.SetInt("locationIndex", 1);
                    Application.LoadLevel("loading");
                }
            }
            if (touch.phase == TouchPhase.Began)
            {
                if (scene3.HitTest(touch.position))
                {
                    PlayerPrefs.SetInt("locationIndex", 0);
                    Application.LoadLevel("loading");
                }
            }
            if (touch.phase == TouchPhase.Began)
            {
                if (scene4.HitTest(touch.position))
                {
                    PlayerPrefs.SetInt("locationIndex", 3);
                    Application.LoadLevel("loading");
                }
            }
            if (touch.phase == TouchPhase.Began)
            {
                if (buttonBack.HitTest(touch.position))
                {
                    Application.LoadLevel("garage");
                }
            }
        }
	}
}
