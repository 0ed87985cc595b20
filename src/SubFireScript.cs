/*
 * Fires pooled bullets from the first child's position in the direction from this object to that
 * child. Fire shoots one bullet that ignores collisions with the train and its three tyres.
 * ShotGunFire fans out three bullets and updates the multi-kill counters.
 */
using UnityEngine;

public class SubFireScript : MonoBehaviour {

    
    [SerializeField]
    private Bullet BulletPrefab;
	[SerializeField]
	private GameObject SmokeAnimator;
	public float bulletSpeed = 800;
	private GameObject train;
	private GameObject tyre1,tyre2,tyre3;

	// Use this for initialization
	void Start () {
        // The train and tyres are cached once here; Fire looks them up again if the train
        // reference is lost.
        train = GameObject.Find("train");
        tyre1 = train.transform.FindChild("TrainTyre1").gameObject;
        tyre2 = train.transform.FindChild("TrainTyre2").gameObject;
        tyre3 = train.transform.FindChild("TrainTyre3").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Fire()
    {
		if (train == null) {
			train = GameObject.Find ("train");
			tyre1 = train.transform.FindChild ("TrainTyre1").gameObject;
			tyre2 = train.transform.FindChild ("TrainTyre2").gameObject;
			tyre3 = train.transform.FindChild ("TrainTyre3").gameObject;		
		}
			
        Vector3 destination = gameObject.transform.GetChild (0).position;


		Bullet bullet = ObjectPool.Spawn(BulletPrefab,destination,transform.rotation);
		// These are 3D Physics calls, so they need 3D colliders on the bullet and on the train
		// parts.
		Physics.IgnoreCollision(bullet.collider,train.collider);
		Physics.IgnoreCollision(bullet.collider,tyre1.collider);
		Physics.IgnoreCollision(bullet.collider,tyre2.collider);
		Physics.IgnoreCollision(bullet.collider,tyre3.collider);
		// The sprite is set and resetBullet is called on each spawn because pooled bullets are
		// reused.
		bullet.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
		
		bullet.resetBullet();
		// Only x and y of the aiming direction are kept, so the impulse stays in the 2D plane.
		Vector3 direction = (destination - transform.position).normalized;
		Vector3 dire = new Vector3(direction.x,direction.y,0);
		bullet.gameObject.rigidbody.AddForce (dire * bulletSpeed, ForceMode.Impulse);
    }

    public void ShotGunFire()
{
        // More than one kill with the previous shot counts as a multi-kill, and the per-shot
        // counter is reset.
        if (Constant.enemyKilledCountInOneBullet > 1)
        {
            Constant.enemyKilledCountInOneBullet = 0;
            Constant.multiKillsCount++;
        }
		
    Vector3 destination = gameObject.transform.GetChild(0).position;

    Bullet bullet = ObjectPool.Spawn(BulletPrefab, destination, transform.rotation);
    Bullet bullet1 = ObjectPool.Spawn(BulletPrefab, destination, transform.rotation);
    Bullet bullet2 = ObjectPool.Spawn(BulletPrefab, destination, transform.rotation);
    

    bullet.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
    bullet.resetBullet();

    bullet1.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
    bullet1.resetBullet();

    bullet2.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
    bullet2.resetBullet();

    Vector3 direction = (destination - transform.position).normalized;
    Vector3 dire = new Vector3(direction.x, direction.y, 0);

    // Side pellets shift the y direction by 0.4 without renormalising. For example, (1, 0) becomes
    // (1, −0.4) with length about 1.08, so at speed 800 the impulse is about 862.
    Vector3 dire1 = new Vector3(direction.x, direction.y-0.4f, 0);

    Vector3 dire2 = new Vector3(direction.x, direction.y+0.4f, 0);



    bullet.gameObject.rigidbody.AddForce(dire * bulletSpeed, ForceMode.Impulse);
    bullet1.gameObject.rigidbody.AddForce(dire1 * bulletSpeed, ForceMode.Impulse);
    bullet2.gameObject.rigidbody.AddForce(dire2 * bulletSpeed, ForceMode.Impulse);
    // The firing sound comes from the audio source on the topCenter object.
    GameObject.Find("topCenter").audio.Play();
}

}
