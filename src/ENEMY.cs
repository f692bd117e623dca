/// <summary>
/// The enemy kinds; SpawnerEnemys.EnemyObjects holds one prefab for each, in this order.
/// </summary>
public enum ENEMY
{
    Vampire,
    Crab
}
