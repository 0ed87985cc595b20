/*
 * Pulses the object's scale back and forth to 1.3 every second.
 */
using UnityEngine;

public class firebutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1), 
		                                       "looptype", iTween.LoopType.pingPong, "time",1,
		                                       "easetype", iTween.EaseType.linear));
	}
}
