/*
 * Cycles through a set of cameras when C is pressed and keeps exactly one enabled; camNumber holds
 * the active index and ChangeCamera advances it with wrap-around.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class cameraControl : MonoBehaviour
{
    public int camNumber;
    public GameObject[] cameras;
    public string[] type;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            ChangeCamera();
        }
    }

    public void ChangeCamera()
    {
        // With three cameras the index goes 0, 1, 2 and then back to 0.
        if (camNumber < cameras.Length - 1)
        {
            camNumber++;
        }
        else
        {
            camNumber = 0;
        }

        for (int i = 0; i < cameras.Length; i++)
        {
            if (i != camNumber)
            {
                cameras[i].camera.enabled = false;
            }
        }

        cameras[camNumber].camera.enabled = true;
    }
}
