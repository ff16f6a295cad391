/*
 * When a saved car index exists, points this object's followTargetCar at the car with that index,
 * so the saved index must be within cars.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class setTargetCar : MonoBehaviour {
    public GameObject[] cars;
    void Start()
    {
        if (PlayerPrefs.HasKey("carIndex"))
        {
            this.gameObject.GetComponent<followTargetCar>().target = cars[PlayerPrefs.GetInt("carIndex")].transform;
        }
    }
    // Update is called once per frame
	void Update () {
	}
}
