/*
 * Scrolls the material's main texture horizontally by SPEED texture widths per second in an
 * endless coroutine, wrapping the offset back below 1. stopParallax makes the speed decay by 1%
 * each loop step, and all coroutines stop 4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class ParallaxHandler : MonoBehaviour {
	// Use this for initialization
   	public float SPEED = 0.5f;
    private float yOffset = 0;
    bool isStopping = false;
	void Start () {
       StartCoroutine(startMovement());
	}
    public void stopParallax()
    {
        isStopping = true;
        Invoke("stopMovement", 4);
    }
    public void stopMovement()
    {
        StopAllCoroutines();
    }

    IEnumerator startMovement()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (isStopping)
            {
                SPEED = SPEED * 0.99f;
            }
            yOffset = yOffset + SPEED * Time.deltaTime;
            if (yOffset > 1) yOffset = yOffset - 1;
            this.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(yOffset, 0));
            yield return Constant._sync(this);
        }
    }
}
