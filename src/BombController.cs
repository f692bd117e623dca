/*
 * A bullet that, after the base bullet damage, plays the bomb sound and spawns an explosion effect
 * at the hit collider, removed after one second.
 */
using UnityEngine;

public class BombController : BulletController
{
    public GameObject ExplosionObj;

    public override void TakeDamageEnemy(BaseHealth _healthEnemy, Collider2D _col)
    {
        base.TakeDamageEnemy(_healthEnemy, _col);
        SpawnExplosion(_col); 
    }

    void SpawnExplosion(Collider2D _col)
    {
        AudioManager.Instance.PlayBombAudio();
        Destroy(Instantiate(ExplosionObj, _col.gameObject.transform.position, transform.rotation), 1f);
    }
}
