/*
 * Spawns a random enemy prefab at a random spawn point as a child of this object, first after
 * spawnTime seconds and then every spawnTime seconds, until SpawnLimit spawns set stopEnemy.
 */
using UnityEngine;

public class spawnEnemy : MonoBehaviour
{
    [SerializeField]
    public float spawnTime =15f;
    public GameObject[] enemy;
    public Transform[] spawnPoints;
    /// <summary>
    /// Static and public, so any class can halt spawning. Start clears it again.
    /// </summary>
    public static bool stopEnemy;
    public int SpawnLimit;
    private int count;
    // Use this for initialization
    void Start()
    {

        InvokeRepeating("Spawn", spawnTime, spawnTime);
        stopEnemy = false;
    }
 


    void Spawn()
    {
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);
        int i = Random.Range(0, enemy.Length);
        if (stopEnemy == false)
        {
            GameObject go = Instantiate(enemy[i], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            go.transform.parent = gameObject.transform;
            count++;
            // count reaches 1 on the first spawn, so a SpawnLimit of 0 or less is never matched
            // and spawning continues.
            if (count == SpawnLimit)
            {
                stopEnemy = true;
            }

        }

        else
        {
            return;
        }

    }

}
