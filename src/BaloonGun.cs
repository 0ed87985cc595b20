/*
 * Fires a pooled bullet toward the gun's first child while counterBullet is below maxBullets,
 * together with any active sub-guns, then updates the shared Constant counters and the HUD. Once
 * the limit is reached, a call starts the HUD fade and sets the bullet animation flag instead.
 */
using UnityEngine;

public class BaloonGun : MonoBehaviour {

	public int maxBullets;

	public BubbleShotBullet BulletPrefab;
	public int counterBullet;
	public float bulletSpeed;

	private float AngleOffset;

	[SerializeField]
	private GameObject top1;
	
	[SerializeField]
	private GameObject top2;

	public HUDScript mHud;
	
	void Start () {
	}
	
	public void FireBullet()
	{
		
		// Child 0 is the aim point: the unit vector from the gun to it, cut down to x and y, sets
		// the impulse direction.
		Vector3 targetPos = gameObject.transform.GetChild(0).position;
		
		Vector3 rotationVector = targetPos - transform.position;
		
		Vector3 normalDir = rotationVector.normalized;
		
		Vector2 dir = new Vector2 (normalDir.x, normalDir.y);

		if(maxBullets > counterBullet )
		{
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 position = gameObject.transform.FindChild("FirePosition").position; 
			BubbleShotBullet bullet = ObjectPool.Spawn (BulletPrefab, position);

			bullet.rigidbody2D.AddForce(dir * bulletSpeed, ForceMode2D.Impulse);
			fireSubGun(top1);
			fireSubGun(top2);

			Constant.totalBullets ++;

			mHud.updateHudText();

			if(Constant.isMusicEnabled == true)
			{
				gameObject.audio.Play();
			}
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed();

		}
		else
		{
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}

	public void fireSubGun(GameObject gun)
	{
		if(gun.activeSelf == true)
		{
			gun.GetComponent<SubFireScript>().Fire();
		}
	}
}
