/*
 * At Start, it pulses the object's scale to 0.3 and back every half second. Tween moves it
 * linearly to position over time seconds, looping back and forth if isloop is set.
 */
using UnityEngine;

public class TweenObj : MonoBehaviour {

	public Vector3 position;
	public bool isloop;
	public bool isLocal;
	public bool hideOnAnimationEnd;
	public float time;
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject, iTween.Hash (
			"scale", new Vector3 (0.3f, 0.3f, 1), "islocal", isLocal, "looptype", iTween.LoopType.pingPong, "time",
			0.5, "easetype", iTween.EaseType.linear));
	}

	public void Tween(){
		if(isloop){
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal,"looptype",iTween.LoopType.pingPong, "time", time, "easetype", iTween.EaseType.linear));
		}else{
			iTween.MoveTo(gameObject,iTween.Hash("position",position,"islocal",isLocal, "time", time, "easetype", iTween.EaseType.linear));
		}
	}
}
