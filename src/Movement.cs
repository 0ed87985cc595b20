/*
 * Each frame, moves the object up 50 units per second when the frame time exceeds 0.0156 seconds
 * and down otherwise, logging which branch ran.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
   	public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;

    private Vector3 moveDirection = Vector3.zero;

    void Update() {
      
          if (Time.deltaTime > .0156)
          {
              transform.Translate(Vector3.up * Time.deltaTime * 50);
              Debug.Log("<<<< IF");
              Debug.Log(Time.deltaTime);
          }
          else
          {
              Debug.Log(">>> ELSE");
              transform.Translate(Vector3.down * Time.deltaTime * 50);
          }
          
        
    }
}
