/*
 * A behaviour whose Start and Update are empty, so attaching it does nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class buttonControl : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
