/*
 * Toggles a map camera with M, stopping game time while the map shows and restoring normal speed
 * when it is hidden. Start sizes the map view as a square of screen height minus 20, near the
 * horizontal centre and 10 pixels above the bottom.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class miniMapCameraControl : MonoBehaviour {
	private bool isMapDisplay;	
	public float screenWidth;
	public float screenHeight;
	// Use this for initialization
	void Start () {
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		camera.pixelRect = new Rect(screenWidth/2-screenHeight/2,10,screenHeight-20,screenHeight-20);
	}
	
	// Update is called once per frame
	void Update () {
		miniMapDisplay();
	}

	private void miniMapDisplay()
	{
		if (Input.GetKeyDown(KeyCode.M))
		{
			if (!isMapDisplay)
			{
				isMapDisplay = true;
				camera.enabled = true;
				Time.timeScale = 0;
			}
			else
			{
				isMapDisplay = false;
				camera.enabled = false;
				Time.timeScale = 1;
			}
		}
		
	}
}
