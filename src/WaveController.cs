/*
 * Spawns enemies one at a time on a self-rescheduling Invoke until StopWaves destroys it. Each
 * spawn takes a random prefab and a random x between minSpawnX and maxSpawnX at height spawnY. It
 * then draws the next delay from a range that shrinks as the session score rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveController : MonoBehaviour {
    [Tooltip("This array will be populated with Resource.LoadAll from folder Resources -> Enemies. Do not add anything manualy here!")]
    public GameObject[] enemies;
    [Tooltip("Minimum and Maximum spawn interval between spawning another enemy.")]
    public float minSpawnInterval;
    [Tooltip("Minimum and Maximum spawn interval between spawning another enemy.")]
    public float maxSpawnInterval;
    [Tooltip("Minimum and Maximum spawn position on X axis for enemies, to prevent them to spawn off the camera view.")]
    public float minSpawnX;
    [Tooltip("Minimum and Maximum spawn position on X axis for enemies, to prevent them to spawn off the camera view.")]
    public float maxSpawnX;
    [Tooltip("Y axis spawn for enemies. Default: Spawn right at the top of the camera view.")]
    public float spawnY;

    public Text debugTxt;


    float spawnInterval;

	// Use this for initialization
	void Start () {
        // This replaces whatever the Inspector held, so the Resources Enemies folder must hold at
        // least one prefab.
        enemies = Resources.LoadAll<GameObject>("Enemies");
        spawnInterval = UnityEngine.Random.Range(minSpawnInterval, maxSpawnInterval);

        Invoke("SpawnEnemy", spawnInterval);
    }

    public void SpawnEnemy()
    {
        Session.enemyCount += 1;
        //Get a random enemie
        int rand = UnityEngine.Random.Range(0, enemies.Length);
        //Random spawn position
        Vector2 v = new Vector2(UnityEngine.Random.Range(minSpawnX, maxSpawnX), spawnY);

        // Each level step cuts spawnIncrease from both bounds: with score 20, levelIncrease 10 and
        // spawnIncrease 0.25, a minimum of 2 becomes 1.5.
        float min = minSpawnInterval - (Session.spawnIncrease * (Session.score / Session.levelIncrease));
        float max = maxSpawnInterval - (Session.spawnIncrease * (Session.score / Session.levelIncrease));

        // Both bounds are floored at Session.minSpawn, so the next delay never falls below it.
        if (min < Session.minSpawn)
        {
            min = Session.minSpawn;
        }
        if (max < Session.minSpawn)
        {
            max = Session.minSpawn;
        }

        if (debugTxt != null)
        {
            debugTxt.text = "Min Spawn: " + min;
        }

        Instantiate(enemies[rand], v, Quaternion.identity);

        spawnInterval = UnityEngine.Random.Range(min, max);
        Invoke("SpawnEnemy", spawnInterval);
    }

    public void StopWaves(bool masacre)
    {
        // Cancels the pending SpawnEnemy. With masacre set, it also removes every Enemy-tagged
        // object, and the controller then destroys itself, so each round needs a new one.
        CancelInvoke();
        if (masacre)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < enemies.Length; i++)
            {
                Destroy(enemies[i]);
            }
        }
        Destroy(gameObject);
    }
}
