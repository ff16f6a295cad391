/*
 * Plays a random clip from sounds at this object's position whenever any collider enters its
 * trigger; Start also records the saved car index and the parent's CarControl carIndex.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class crashSounds : MonoBehaviour
{
    public AudioClip[] sounds;
    public Collider collider;
    public Collision coll;
    public string name;
    int carIndexSaved;
    int carIndexPresent;
    // Use this for initialization
    void Start()
    {
        carIndexSaved = PlayerPrefs.GetInt("carIndex");
        carIndexPresent = transform.parent.gameObject.GetComponent<CarControl>().carIndex;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter()
    {
        // Random.Range with ints excludes its upper bound, so the chosen clip index is always
        // within sounds.
        AudioSource.PlayClipAtPoint(sounds[Random.Range(0, sounds.Length)], transform.position);
        if (carIndexSaved == carIndexPresent)
        {

        }
    }
}
