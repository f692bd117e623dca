/*
 * Melee enemy that walks left during an unpaused fight and reacts to triggers. It strikes pirates
 * on a cooldown and knocks survivors back. It damages the player's base once and removes itself.
 * It lowers the remaining-enemy count when it first enters an "Undead" trigger, and bullets push
 * it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeEnemyController : MonoBehaviour
{
    public float Speed;
    public float CountDown;
    public float VelocityFightOff;
    public int Damage;
    private Animator animator;
    private Rigidbody2D rb;
    private float timer;
    private bool isSpawn;

    void Start()
    {
        // Starting at zero means the first strike waits a full CountDown.
        timer = 0;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (GameManager.Instance.IsFight && !GameManager.Instance.IsPause)
        {
            timer += Time.deltaTime;
            Move();
        }
    }

    void Move()
    {
        transform.Translate(Vector3.left * Speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Attack Pirates
        if (col.gameObject.tag == "Pirates" && timer >= CountDown)
        {
            BaseHealth healthPirates = col.gameObject.GetComponent<BaseHealth>();
            if (healthPirates.CurrentHealth > 0)
            {
                timer = 0;
                animator.Play("Attack");
                healthPirates.TakeDamage(Damage);

                if (healthPirates.CurrentHealth > 0)
                {
                    Rigidbody2D rbPirates = col.gameObject.GetComponent<Rigidbody2D>();
                    // Negative velocity pushes the pirate left, opposite to the rightward push
                    // pirates give enemies.
                    rbPirates.velocity = new Vector2(-VelocityFightOff, rbPirates.velocity.y);
                    StartCoroutine(CoStopFightOff(rbPirates));
                }
            }
        }

        // Attack MyHealth
        if (col.gameObject.tag == "MyHealth" && timer >= CountDown)
        {
            timer = 0;
            // Fixed 10 damage, whatever Damage is. The enemy is then destroyed without
            // EnemyHealth.Die, so it is not counted in EnemyDie and drops nothing.
            col.gameObject.GetComponent<BaseHealth>().TakeDamage(10);
            Destroy(gameObject);
        }

        // Undead Spawn
        if (col.gameObject.tag == "Undead" && isSpawn == false && GameManager.Instance.CurrentEnemy > 0)
        {
            // isSpawn limits this to one decrement per enemy, and the > 0 check keeps the count
            // from going below zero.
            isSpawn = true;
            GameManager.Instance.CurrentEnemy -= 1;
            UIManager.Instance.SetTextEnemy(GameManager.Instance.CurrentEnemy);
        }

        // When Shoot Bullet Back Off Enemy
        if (col.gameObject.tag == "Bullet")
        {
            // A fixed 1.5 push to the right, cleared after 0.5 seconds.
            rb.velocity = new Vector2(1.5f, rb.velocity.y);
            StartCoroutine(CoStopFightOff(rb));
        }
    }

    /// <summary>
    /// Only the x velocity is cleared after the delay; the body's own y velocity is kept.
    /// </summary>
    IEnumerator CoStopFightOff(Rigidbody2D _rbPushed)
    {
        yield return new WaitForSeconds(0.5f);
        _rbPushed.velocity = new Vector2(0, _rbPushed.velocity.y);
    }
}
