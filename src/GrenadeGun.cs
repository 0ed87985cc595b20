/*
 * Fires a three-shot spread of pooled bullets each time the trigger is pulled, up to maxBullets
 * pulls. Each pull updates the HUD counters and the global bullet tally. When the gun is empty,
 * the HUD fades and the bullet animation flag is set instead.
 */
using UnityEngine;

public class GrenadeGun : MonoBehaviour {

	public int maxBullets;
	public Bullet BulletPrefab;
	public int counterBullet;
	public float bulletSpeed;
	private float AngleOffset;
	
	[SerializeField]
	private GameObject top1;
	[SerializeField]
	private GameObject top2;
	public HUDScript mHud;
	// Use this for initialization
	void Start () {
	
	}

	public void FireBullet()
	{
		if(maxBullets>counterBullet){
			// counterBullet and Constant.totalBullets each rise by one for every pull, even though
			// three bullets spawn.
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 firePosition = gameObject.transform.FindChild("FirePosition").position;
			Vector3 GunTipPos = gameObject.transform.GetChild(0).position;
			Bullet created = ObjectPool.Spawn(BulletPrefab,GunTipPos,transform.rotation);
			Bullet created1 = ObjectPool.Spawn(BulletPrefab,GunTipPos,transform.rotation);
			Bullet created2 = ObjectPool.Spawn(BulletPrefab,GunTipPos,transform.rotation);
			// The aim runs from the gun's pivot to its first child.
			Vector3 gunTipDir = (GunTipPos - transform.position).normalized;			
			Vector3 up_dir = new Vector3(gunTipDir.x,gunTipDir.y,0);			
			// The spread vectors add ±0.4 to y without normalizing again. For example, an aim of
			// (1,0) gives (1,0.4) and (1,-0.4), so the side shots travel slightly faster.
			Vector3 up_dir2 = new Vector3(gunTipDir.x,gunTipDir.y + 0.4f,0);			
			Vector3 down_dir = new Vector3(gunTipDir.x,gunTipDir.y - 0.4f,0);
			created.gameObject.rigidbody2D.AddForce(up_dir*bulletSpeed,ForceMode2D.Impulse);
			created1.gameObject.rigidbody2D.AddForce(up_dir2*bulletSpeed,ForceMode2D.Impulse);
			created2.gameObject.rigidbody2D.AddForce(down_dir*bulletSpeed,ForceMode2D.Impulse);
			Constant.totalBullets++;
			mHud.updateHudText();
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed();
		}else{
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}

	}

	public void fireSubGun(GameObject gun){
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().ShotGunFire ();
		}		
	}
}
