/*
 * A thrown knife that ignores colliders on objects tagged CivilianParent. It stops dead on walls.
 * It sticks into objects tagged enemy, Head or Spikes, but only when they lack an Enemy component.
 */
using UnityEngine;
using System.Collections;

public class Knife : MonoBehaviour {

	private bool isHit = false;
	public float speed;

	void Start () {
	
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("CivilianParent")){
			Physics2D.IgnoreCollision (collider2D,go.collider2D);
		}

	}
	
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(colObj.gameObject.tag=="ReflectingWall" || colObj.gameObject.tag=="ConcreteWall"){
			isHit = true;
			Destroy(rigidbody2D);
			collider2D.enabled = false;
		}else if(colObj.gameObject.tag=="enemy" || colObj.gameObject.tag=="Head" || colObj.gameObject.tag=="Spikes"){
			if(colObj.gameObject.GetComponent<Enemy>()==null){
				StartCoroutine (stop (colObj.transform,0.0f));
			}
		}
	}

	private IEnumerator stop(Transform parent, float delay){
		yield return new WaitForSeconds(delay);
		isHit=true;
		Destroy (rigidbody2D);
		collider2D.enabled = false;
		transform.parent=parent;
		if(parent.tag=="Head"){
			// Snaps to the head's local origin but keeps its own z depth.
			transform.localPosition = new Vector3(0,0,transform.localPosition.z);
		}
		// Dividing by lossyScale cancels the parent's scale. For example, a parent at 2 makes a
		// local scale of 1 become 0.5.
		transform.localScale = new Vector3(transform.localScale.x/transform.lossyScale.x,transform.localScale.y/transform.lossyScale.y,1);
	}
}
