/*
 * On the first trigger entry, makes the sprite fully transparent, plays the attached audio source,
 * and deactivates the object two seconds later.
 */
using UnityEngine;

public class MirrorScript : MonoBehaviour {
   
	
	// Use this for initialization
    bool isSoundPlayed = false;
	void Start () {

     	}
    public void playAnimation()
    {
     
    }
	
	// Update is called once per frame
	void Update () {
        
	}
    public void OnTriggerEnter(Collider collObj)
    {
        // isSoundPlayed limits this to a single run per object instance.
        if (!isSoundPlayed)
        {
            isSoundPlayed = true;
            this.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            Invoke("disableGO", 2f);
            audio.Play();
        }
    }
    void disableGO()
    {
        this.gameObject.SetActive(false);
    }
}
