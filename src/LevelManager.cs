/*
 * Stores each level's enemy schedule and hands it to the SpawnerEnemys found in the scene.
 * SelectLevel starts one coroutine per scheduled enemy. TimeSpawnAllEnemysInLevel records when the
 * last entry starts, which GameManager compares with its timer before declaring victory. Start
 * must have run so spawnerEnemys is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public List<Level> ListLevel;
    private SpawnerEnemys spawnerEnemys;
    public float TimeSpawnAllEnemyInCurrentLevel;
    public int CountEnemysInLevel;
    // Start is called before the first frame update
    void Start()
    {
        spawnerEnemys = FindObjectOfType<SpawnerEnemys>();
    }

    // Method Selection Level
    public void SelectLevel(int _level)
    {
        foreach (Level.Enemy _enemy in ListLevel[_level].ListEnemy)
        {
            // All coroutines start together, so each start time is measured from this call, not
            // from the previous enemy.
            StartCoroutine(spawnerEnemys.CoSpawnEnemy(_enemy.EnemyType, _enemy.TimeToStartSpawnThisEnemy));
        }
    }

    public void TimeSpawnAllEnemysInLevel(int _level)
    {
        CountEnemysInLevel = ListLevel[_level].ListEnemy.Count;
        // Uses the last entry, not the largest time: times 2, 8, 5 give 5. An empty list indexes
        // -1 and throws.
        Level.Enemy _enemy = ListLevel[_level].ListEnemy[CountEnemysInLevel - 1];
        TimeSpawnAllEnemyInCurrentLevel = _enemy.TimeToStartSpawnThisEnemy;
    }

    [System.Serializable]
    public class Level
    {
        public List<Enemy> ListEnemy;

        [System.Serializable]
        public class Enemy
        {
            public ENEMY EnemyType;
            public float TimeToStartSpawnThisEnemy;
        }
    }

}
