/*
 * When a saved car index exists, sets carIndex from it and points the followTargetCar on camera at
 * cars[carIndex].
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class selectCarScript : MonoBehaviour
{
    public GameObject[] cars;
    public Camera camera;
    public int carIndex;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("carIndex"))
        {
            carIndex = PlayerPrefs.GetInt("carIndex");
            camera.gameObject.GetComponent<followTargetCar>().target = cars[carIndex].transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
