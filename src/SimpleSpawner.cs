/*
 * While a round runs, counts down and spawns a random enemy prefab at this spawner, with the
 * configured facing. The first delay is random. Later delays are startDelayMax minus the number of
 * bought weapons.
 */
using UnityEngine;

public class SimpleSpawner : MonoBehaviour {

    public static SimpleSpawner Instance;
    public GameObject[] enemyPrefabs;
    public bool stopSpawn;
    public EnemyDirection direction;

    public float spawnDelay = 3;
    public float startDelayMax = 10f;

    void Awake ()
    {
        Instance = this;
    }

    void Start ()
    {
        // Float Random.Range gives a first spawn between 3 s and startDelayMax (10 s by default).
        spawnDelay = Random.Range(3f, startDelayMax);
    }

    void Update()
    {
        if (Main.Instance.isStart)
        {
            // If the recomputed delay is 0 or less, this check fails from then on and spawning
            // stops. For example, startDelayMax 10 with 10 bought weapons gives 0.
            if (spawnDelay > 0)
            {
                spawnDelay -= Time.deltaTime;

                if (spawnDelay <= 0)
                {
                    SpawnRandomEnemy();
                    spawnDelay = UpdateSpawnDelay();
                }
            }  
        }
    }

    float UpdateSpawnDelay ()
    {
        // For example, 10 - 3 bought weapons gives a 7 s gap.
        spawnDelay = startDelayMax - Select.Instance.countBoughtWeapons;

        return spawnDelay;
    }

    void SpawnRandomEnemy()
    {
        if(Main.Instance.isStart)
        {
            GameObject enemy = Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], transform.position, Quaternion.identity) as GameObject;

            // The enemy is parented to the spawner and reset to its local origin at unit scale.
            // SetDirection then overwrites scale.x with the facing.
            enemy.transform.parent = transform;
            enemy.transform.localPosition = Vector3.zero;
            enemy.transform.localScale = Vector3.one;

            enemy.GetComponent<Enemy>().SetDirection(direction);
        }
    }
}
