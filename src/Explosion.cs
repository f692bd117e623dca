/*
 * Damages living enemies that enter the trigger and pushes back any that survive. The push sets
 * their horizontal velocity to VelocityFightOff, and a coroutine sets it back to zero after 0.7
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public int Damage;
    public float VelocityFightOff;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            BaseHealth HealthEnemy = col.gameObject.GetComponent<BaseHealth>();
            if(HealthEnemy.CurrentHealth > 0)
            {
                HealthEnemy.TakeDamage(Damage);
                // Only enemies that survive the hit are pushed. The vertical velocity is kept, so
                // only horizontal motion changes.
                if (HealthEnemy.CurrentHealth > 0)
                {
                    Rigidbody2D rbEnemy = col.gameObject.GetComponent<Rigidbody2D>();
                    rbEnemy.velocity = new Vector2(VelocityFightOff, rbEnemy.velocity.y);
                    StartCoroutine(CoStopFightOff(rbEnemy));
                }
            }
        }
    }
    private IEnumerator CoStopFightOff(Rigidbody2D _rbEnemy)
    {
        yield return new WaitForSeconds(0.7f);
        _rbEnemy.velocity = new Vector2(0, _rbEnemy.velocity.y);
    }
}
