/*
 * Waits the given delay, then creates the enemy prefab whose array index equals the ENEMY value,
 * at a randomly chosen spawn point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnerEnemys : MonoBehaviour
{
    public GameObject[] EnemyObjects;
    public Vector3[] SpawnPosition;
    public IEnumerator CoSpawnEnemy(ENEMY _enemyType, float _TimeToStartSpawnThisEnemy)
    {
        yield return new WaitForSeconds(_TimeToStartSpawnThisEnemy);
        // The int Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // picked.
        Instantiate(EnemyObjects[(int)_enemyType], SpawnPosition[Random.Range(0, SpawnPosition.Length)], transform.rotation);
    }
}
