using UnityEngine;

/// <summary>
/// A shot from the pool. Its stats live in a BulletDTO; it goes back into the pool once it has lived MaxTime
/// seconds or made MaxBulletHits hits.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float damage = 1;
	public int maxBulletHits = 3;
	public int maxTime = 3;
	public float speed;

	private BulletDTO bulletData;
	private int bulletHits;
	private float timeAlive;

	void Awake()
	{
		bulletData = new BulletDTO(damage, maxBulletHits, maxTime, speed);
	}

	void OnEnable()
	{
		resetBullet();
	}

	/// <summary>Takes the stats again, starts the time and the hits again, and stops the body.</summary>
	public void resetBullet()
	{
		bulletData.setProperties(damage, maxBulletHits, maxTime, speed);
		bulletHits = 0;
		timeAlive = 0;
		if (rigidbody2D != null)
			rigidbody2D.velocity = Vector2.zero;
		if (rigidbody != null)
			rigidbody.velocity = Vector3.zero;
	}

	void Update()
	{
		timeAlive += Time.deltaTime;
		if (timeAlive >= bulletData.MaxTime)
			this.Recycle();
	}

	void OnCollisionEnter2D(Collision2D colObj)
	{
		countHit();
	}

	void OnCollisionEnter(Collision colObj)
	{
		countHit();
	}

	private void countHit()
	{
		bulletHits++;
		if (bulletHits >= bulletData.MaxBulletHits)
			this.Recycle();
	}
}
