/*
 * Launches an airstrike from the missile pool; Start must create the pool before launchStrike is
 * called. launchStrike sends one real missile from (0, 600) at each object tagged "enemy". It then
 * fires dummy missiles from the four corner spawn points at new empty targets placed at random.
 */
using UnityEngine;

public class AirstrikeScript : MonoBehaviour
{

    private const int MAX_STRIKE_COUNT = 8;

    private int RANDOM_STRIKE_COUNT;

    private GameObject[] EnemyTanks;
    private GameObject PlayerTank;

    [SerializeField] private AirstrikeMissileScript MissilePrefab;
    private Vector3[] bombSpawnPos = new Vector3[4] { new Vector3(0.0f, 650.0f, -10.0f), new Vector3(700.0f, 650.0f, -10.0f), new Vector3(0.0f, -150.0f, -10.0f), new Vector3(700.0f, -150.0f, -10.0f) };

    void Start()
    {
        MissilePrefab.CreatePool();
    }

    public void launchStrike()
    {
        Debug.Log("Air strike launched");
        EnemyTanks = GameObject.FindGameObjectsWithTag("enemy");
        PlayerTank = GameObject.FindGameObjectWithTag("Hero");

        foreach (GameObject tank in EnemyTanks)
        {
            AirstrikeMissileScript script = MissilePrefab.Spawn(new Vector3(0.0f, 600.0f, -10.0f));
            script.launchMissile(tank, false);
        }

        // Integer Random.Range excludes its maximum, so the count is 4 to 7. With 6, the spawn
        // points are used in the order 0, 1, 2, 3, 0, 1.
        RANDOM_STRIKE_COUNT = Random.Range(4, MAX_STRIKE_COUNT);
        for (int i = 0; i < RANDOM_STRIKE_COUNT; i++)
        {
            AirstrikeMissileScript missleScript = MissilePrefab.Spawn(bombSpawnPos[i % bombSpawnPos.Length]);
            // Each dummy target is a new empty GameObject at x 200 to 599, y 200 to 299 (integer
            // ranges, maximum excluded).
            GameObject dummyTarget = new GameObject();
            dummyTarget.transform.position = new Vector3(Random.Range(200, 600), Random.Range(200, 300), -2.0f);
            missleScript.launchMissile(dummyTarget, true);
        }
    }
}
