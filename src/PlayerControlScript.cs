using UnityEngine;

/// <summary>
/// The hero's gun on topCenter. A touch on the fire button (btnFire) fires the gun of gunType; a touch
/// elsewhere turns the gun toward it.
/// </summary>
public class PlayerControlScript : TouchHandler
{
	public Constant.Guns gunType = Constant.Guns.Pistol;
	public GameObject laser;

	void Start()
	{
		ObjectPool.CreatePool(GetComponent<Pistol>().BulletPrefab);
		ObjectPool.CreatePool(GetComponent<GrenadeGun>().BulletPrefab);
		setLaserePosition();
	}

	protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType)
	{
		GameObject touched = GetTouchedGameObj(tapPosition);
		if (touched != null && touched.name == "btnFire")
			fireGun();
		else
			turnGun(tapPosition);
	}

	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType)
	{
		GameObject touched = GetTouchedGameObj(tapPosition);
		if (touched == null || touched.name != "btnFire")
			turnGun(tapPosition);
	}

	protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType)
	{
	}

	private void turnGun(Vector3 tapPosition)
	{
		float angle = UtilMethods.getAngle(ConvertScreenToWorld(tapPosition), transform.position);
		transform.localRotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * angle);
	}

	private void fireGun()
	{
		switch (gunType)
		{
			case Constant.Guns.Pistol:
				GetComponent<Pistol>().FireBullet();
				break;
			case Constant.Guns.KnifeGun:
				GetComponent<KnifeGun>().FireBullet();
				break;
			case Constant.Guns.BubbleGun:
				GetComponent<BaloonGun>().FireBullet();
				break;
			case Constant.Guns.Gernade:
			case Constant.Guns.ShotGun:
				GetComponent<GrenadeGun>().FireBullet();
				break;
		}
	}

	/// <summary>Puts the aiming laser at the tip of the gun.</summary>
	public void setLaserePosition()
	{
		if (laser != null)
			laser.transform.position = transform.GetChild(0).position;
	}

	/// <summary>Restores the shots fired and the score of a level the player comes back to.</summary>
	public void setBulletsAndScore(int bullets, int score)
	{
		Constant.totalBullets = bullets;
		Constant.totalScore = score;
	}
}
