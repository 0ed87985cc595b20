using UnityEngine;

/// <summary>
/// Has no fields and no behaviour; both callbacks are empty.
/// </summary>
public class BubbleShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
