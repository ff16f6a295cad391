using UnityEngine;

/// <summary>
/// Keeps menu music playing by picking a random clip whenever the AudioSource stops.
/// </summary>
public class musicScript : MonoBehaviour
{
	/// <summary>
	/// Must hold at least one clip; an empty array makes Random.Range return 0 and indexing throws.
	/// </summary>
	public AudioClip[] musicClips;  //  recebe as músicas do menu
	public AudioSource musicPlaying;  // a música que está tocando
	
	void Start () 
	{
		// a variável clip recebe um número aleatório de todas as musicas do array...
		GetComponent<AudioSource>().clip = musicClips[Random.Range(0, musicClips.Length)];
		// ...e a Source tocará essa música escolhida
		GetComponent<AudioSource>().Play();
	}
	
	void Update ()
	{
		// se a música estava tocando, mas a source parou
		if (!GetComponent<AudioSource>().isPlaying)
		{
			// tocamos outra música
			GetComponent<AudioSource>().clip = musicClips[Random.Range(0, musicClips.Length)];
			// The same clip can be picked twice in a row, since the previous choice is not
			// excluded.
			GetComponent<AudioSource>().Play();
		}
		// end if
	}
}
