/*
 * Melee pirate that walks right during an unpaused fight and strikes enemies it touches, with a
 * cooldown, a sword sound and knock-back on survivors. A potion freezes it for one second, then
 * doubles its speed and triples its damage for the rest of its life. Coins add to the balance, and
 * an "Undead" trigger removes it. Once victory is set it stops moving and its win animation is
 * triggered every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleePiratesController : MonoBehaviour
{
    public float Speed;
    public float CountDown;
    public float VelocityFightOff;
    public int Damage;
    private Animator animator;
    private Rigidbody2D rb;
    private float timer;
    private bool isPower;
    private bool isPowerUp;
    void Start()
    {
        // Starting at zero means the first strike waits a full CountDown.
        timer = 0;
        isPower = false;
        isPowerUp = false;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (GameManager.Instance.IsFight && !GameManager.Instance.IsPause)
        {
            timer += Time.deltaTime;
            // Move 
            if (!GameManager.Instance.isVictory)
            {
                Move();
            }

            // PlayAnimationWin
            PlayAnimationWin();
        }
    }

    /// <summary>
    /// Until a potion only the first branch runs. isPower is never cleared, so from the potion on
    /// the first branch is skipped: for one second nothing moves, then the second branch moves at
    /// double Speed.
    /// </summary>
    void Move()
    {
        // Move
        if (!isPower)
        {
            transform.Translate(Vector3.right * Speed * Time.deltaTime);
        }

        // Move when buff
        if (isPowerUp == true)
        {
            transform.Translate(Vector3.right * 2 * Speed * Time.deltaTime);
        }
    }

    void PlayAnimationWin()
    {
        // Play Animation Dance when Win
        if (GameManager.Instance.isVictory == true)
        {
            animator.SetTrigger("Win");
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" && timer >= CountDown)
        {
            BaseHealth healthEnemy = col.gameObject.GetComponent<BaseHealth>();
            // Touching an already dead enemy is ignored and does not reset the cooldown.
            if (healthEnemy.CurrentHealth > 0)
            {
                timer = 0;
                AudioManager.Instance.PlaySwordAudio();
                // Attack Animation
                if (!isPowerUp)
                {
                    // While buffed the Attack animation is skipped, but damage still applies.
                    animator.Play("Attack");
                }

                // Enemy TankDamage
                healthEnemy.TakeDamage(Damage);

                // Health Enemy
                if (healthEnemy.CurrentHealth > 0)
                {
                    Rigidbody2D rbEnemy = col.gameObject.GetComponent<Rigidbody2D>();
                    // Positive x pushes the enemy right, back the way it came. The push is cleared
                    // after 0.7 seconds.
                    rbEnemy.velocity = new Vector2(VelocityFightOff, rbEnemy.velocity.y);
                    StartCoroutine(CoStopFightOff(rbEnemy));
                }
            }
        }

        if (col.gameObject.tag == "Undead")
        {
            Destroy(gameObject);
        }

        // Trigger Power 
        if (col.gameObject.tag == "Power")
        {
            AudioManager.Instance.PlayDrinkAudio();
            isPower = true;
            Destroy(col.gameObject);
            animator.Play("PowerUp");
            StartCoroutine(CoWaitPowerUp());
        }

        if (col.gameObject.tag == "Coin")
        {
            AudioManager.Instance.PlayGoldAudio();
            GameManager.Instance.CoinBuyPirates += 30;
            UIManager.Instance.SetTextCoinBuyPirates(GameManager.Instance.CoinBuyPirates);
            Destroy(col.gameObject);
        }
    }

    IEnumerator CoStopFightOff(Rigidbody2D _rbEnemy)
    {
        yield return new WaitForSeconds(0.7f);
        _rbEnemy.velocity = new Vector2(0, _rbEnemy.velocity.y);
    }

    IEnumerator CoWaitPowerUp()
    {
        yield return new WaitForSeconds(1f);
        isPowerUp = true;
        // Each potion starts its own coroutine, so damage triples per potion: 10, 30, 90.
        Damage = 3 * Damage;
    }
}
