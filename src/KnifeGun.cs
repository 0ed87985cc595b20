/*
 * Throws one pooled knife per call, up to maxShots. The knife is aimed from the gun's pivot toward
 * its first child and launched with an impulse of knifeSpeed. It plays the gun's sound only when
 * music is enabled and reports shot counts to the HUD. When out of shots, the HUD fades and the
 * bullet animation flag is set.
 */
using UnityEngine;

public class KnifeGun : MonoBehaviour {

	public int maxShots;
	public Knife knifePrefab;
	public int shotCounter;
	public float knifeSpeed;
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
		Vector3 GunTipPos = gameObject.transform.GetChild(0).position;
		Vector3 up_dir = (GunTipPos - transform.position).normalized;
		// The direction is worked out before the ammo check, so it is computed even on empty
		// calls.
		Vector2 gunDirection = new Vector2(up_dir.x,up_dir.y);

		if(maxShots>shotCounter){
			shotCounter++;
			Vector3 firePosition = gameObject.transform.FindChild("FirePosition").position;
			Knife created = ObjectPool.Spawn(knifePrefab,firePosition,transform.rotation);
			created.transform.rotation = gameObject.transform.rotation;
			created.speed = knifeSpeed;
			created.gameObject.rigidbody2D.AddForce(gunDirection*knifeSpeed,ForceMode2D.Impulse);
			
			if(Constant.isMusicEnabled){
				audio.Play();
			}
			mHud.maxBullets = maxShots;
			mHud.counterBullet = shotCounter;
			mHud.FireBulletButtonPressed();
		}else{
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}

	public void fireSubGun(GameObject gun){
		if (gun.activeSelf) {
			gun.GetComponent<SubFireScript>().Fire ();
		}		
	}
}
