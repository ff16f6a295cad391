/*
 * Destroys its game object once lifeTime seconds of game time have passed since Start, checking on
 * every physics step.
 */
using UnityEngine;

public class destroySkidmark : MonoBehaviour {
	public float lifeTime=1;
	float startTime;
	void Start () {
		startTime=Time.time;
	}

	void FixedUpdate () {
		if (Time.time>startTime+lifeTime) {
			Destroy(this.gameObject);
		}
	}
}
