/*
 * Plays indexed entries of pianoSounds, so the array needs at least 14 sources.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	// Use this for initialization

    public AudioSource[] pianoSounds;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void playSound()
    {
        StartCoroutine(playSounds());
    }

    /// <summary>
    /// Plays three notes at 0, 0.2 and 0.5 seconds.
    /// </summary>
    private IEnumerator playSounds()
    {
        pianoSounds[0].Play();
        yield return new WaitForSeconds(0.2f);
        pianoSounds[1].Play();
        yield return new WaitForSeconds(0.3f);
        pianoSounds[2].Play();
    }

    public void playSoundOnFailour()
    {
        pianoSounds[13].Play();
    }

    public void playSoundOnHighScore()
    {
        // Invoke calls the method by name after 2 seconds, so the method name must match this
        // string.
        Invoke("playSoundOnHighScoreAfterDelay", 2);
    }
    
    public void playSoundOnHighScoreAfterDelay()
    {
        pianoSounds[12].Play();
    }



}
