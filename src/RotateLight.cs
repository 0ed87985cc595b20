/*
 * Starts rotateRoutine by name; the routine yields once for zero seconds and then ends.
 */
using UnityEngine;
using System.Collections;

public class RotateLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("rotateRoutine");
	}


	private IEnumerator rotateRoutine(){
		yield return new WaitForSeconds (0f);
	}
}
