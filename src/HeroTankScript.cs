/*
 * Aims a tank turret at the pointer and fires pooled bullets from it. LateUpdate handles a held
 * mouse button or touch: a ray from cam tells a press on the object tagged "FireButton" from an
 * aiming press. An aiming press rotates the tank around Z toward the pointer. A fire press shoots
 * once per press, and isFireActive is re-armed only after release. FireBulletButtonPressed takes
 * bullets from the pool created in Start, limited to maxBullets shots, and OnGUI shows how many
 * remain.
 */
using UnityEngine;

public class HeroTankScript : MonoBehaviour
{
    public Camera cam;
    public Bullet BulletPrefab;
    public int maxBullets = 10;
    int counterBullet;
    bool isFireActive = true;
    public GUIStyle textStyle;
    public float BULLETSPEED;

    public Transform Target;
    public float RotationSpeed;
    private Quaternion _lookRotation;
    private Vector3 _direction;

    // Use this for initialization
    void Start()
    {
        ObjectPool.CreatePool<Bullet>(BulletPrefab);
    }

    void LateUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            GameObject touchGameobj = GetTouchedGameObj(Input.mousePosition);
            // Holding the press on the fire button fires only once; releasing the button re-arms
            // isFireActive.
            if (touchGameobj != null && touchGameobj.tag == "FireButton")
            {
                if (isFireActive)
                {
                    FireBulletButtonPressed();
                    isFireActive = false;
                }
            }
            else
            {
                // Aiming uses Camera.main, while hit-testing uses cam; the angle from UtilMethods
                // is converted from radians to degrees for the Z rotation.
                float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position);
                float rotationAngle = Mathf.Rad2Deg * angle;
                transform.localRotation = Quaternion.Euler(0, 0, rotationAngle);
            }
        }
        else
        {
            isFireActive = true;
        }
    }

    public GameObject GetTouchedGameObj(Vector3 tapPosition)
    {
        if (cam != null)
        {
            RaycastHit hit;
            // Returns null when cam is unset or the ray, cast to twice the camera's far distance,
            // hits no collider.
            if (Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hit, cam.far * 2))
            {
                return hit.transform.gameObject;
            }
            else
                return null;
        }
        else
            return null;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(500, 10, 30, 300), "Bullets : " + (maxBullets - counterBullet), textStyle);
    }

    public void FireBulletButtonPressed()
    {
        // With maxBullets 10, shots 1 to 10 fire and every later press only logs.
        if (maxBullets > counterBullet)
        {
            counterBullet++;
            // The first child marks the muzzle; the impulse points from the tank's centre through
            // it, at BULLETSPEED.
            Vector3 BulletPosition = this.gameObject.transform.GetChild(0).position;

            Bullet b = ObjectPool.Spawn<Bullet>(BulletPrefab, BulletPosition, transform.rotation);
            b.resetBullet();
            b.rigidbody.AddForce((BulletPosition - transform.position).normalized * BULLETSPEED, ForceMode.Impulse);
        }
        else
        {
            Debug.Log("No More Bullets");
        }
    }
}
