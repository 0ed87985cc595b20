/*
 * The first instance to start persists across scene loads and plays its audio; later instances do
 * neither.
 */
using UnityEngine;

public class BGAudio : MonoBehaviour {

	private static int objectCounts = 0;

    void Start()
    {
		objectCounts ++;
		if(objectCounts == 1)
		{
			DontDestroyOnLoad(gameObject);
			audio.Play();
		}
    }

	public void StopGameMusic()
	{
		audio.Stop();
	}

	public void PlayGameMusic()
	{
		audio.Play();
	}
}
