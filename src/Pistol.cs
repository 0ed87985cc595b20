/*
 * Fires one pooled bullet per call, up to maxBullets, with an impulse of ForceApplied toward the
 * gun's first child. It resets the bullet, fires both active sub-guns and reports counts to the
 * HUD. When empty, the HUD fades and the bullet animation flag is set.
 */
using UnityEngine;

public class Pistol : MonoBehaviour {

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
	public float ForceApplied =20000;
	// Use this for initialization
	void Start () {
	
	}

	public void FireBullet()
	{
		Vector3 GunTipPos = gameObject.transform.GetChild(0).position;
		Vector3 up_dir = (GunTipPos - transform.position).normalized;
		Vector2 gunDirection = new Vector2(up_dir.x,up_dir.y);


		if(maxBullets>counterBullet){
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 firePosition = gameObject.transform.FindChild("FirePosition").position;
			Bullet created = ObjectPool.Spawn(BulletPrefab,firePosition, transform.rotation);
			// Pooled bullets can be reused, so their state is reset before the force is applied.
			created.resetBullet();
			created.gameObject.rigidbody2D.AddForce(gunDirection*ForceApplied,ForceMode2D.Impulse);
			fireSubGun(top1);
			fireSubGun(top2);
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
		// Inactive sub-guns are skipped, so top1 and top2 fire only when enabled.
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().Fire ();
		}	
	}
}
