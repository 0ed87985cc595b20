/*
 * Holds four bullet values (damage, a maximum hit count, a maximum time and speed), set through
 * the constructor or setProperties and exposed only through read-only properties.
 */
using UnityEngine;


public class BulletDTO{

    private float damage;
    private int maxBulletHits;
    private int maxTime;
    private float speed;

    public BulletDTO(float pDamage, int pMaxBulletHits, int pMaxTime, float pSpeed)
    {
        damage = pDamage;
        maxBulletHits = pMaxBulletHits;
        maxTime = pMaxTime;
        speed = pSpeed;
    }

    /// <summary>
    /// Overwrites all four values at once, so an existing instance can take new settings.
    /// </summary>
    public void setProperties(float pDamage, int pMaxBulletHits, int pMaxTime, float pSpeed)
    {
        damage = pDamage;
        maxBulletHits = pMaxBulletHits;
        maxTime = pMaxTime;
        speed = pSpeed;
    }

    public float Damage
   {
        get
        {
            return damage;
        }
   }

    public int MaxBulletHits
    {
        get
        {
            return maxBulletHits;
        }
    }

    public int MaxTime
    {
        get
        {
            return maxTime;
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }
    }
}
