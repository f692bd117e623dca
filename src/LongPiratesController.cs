/*
 * Ranged pirate that walks right during a fight. When a raycast finds an enemy in range it stops
 * and plays its attack animation, and Shoot fires the bullets. Collisions handle potions, coins
 * and enemies; after a potion it kills enemies on contact instead of shooting. Nothing in Update
 * runs unless GameManager reports a fight that is not paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LongPiratesController : MonoBehaviour
{
    public float Speed;
    public float CountDown;
    public float VelocityFightOff;
    public int Damage;
    public float distanceShoot;
    public GameObject Bullet;
    public Transform ShootPositionGun1;
    public Transform ShootPositionGun2;
    private Animator animator;
    private Rigidbody2D rb;
    private float timer;
    private bool isPower;
    private bool isPowerUp;
    private bool isAttack;
    private LayerMask layerEnemy;

    void Start()
    {
        // Starting the timer at CountDown lets the first shot fire as soon as an enemy is in
        // range, instead of waiting a full cooldown.
        timer = CountDown;
        isPower = false;
        isPowerUp = false;
        isAttack = false;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        layerEnemy = LayerMask.GetMask("Enemy");
    }

    void Update()
    {
        if (GameManager.Instance.IsFight && !GameManager.Instance.IsPause)
        {
            timer += Time.deltaTime;

            // Move 
            if (!GameManager.Instance.isVictory && !isAttack)
            {
                // isAttack holds the pirate in place while it fires. Attack clears it once the ray
                // finds nothing.
                Move();
            }

            // PlayAnimationWin
            PlayAnimationWin();

            // Attack Enemy
            if (!isPower)
            {
                Attack();
            }
        }
    }

    /// <summary>
    /// Before a potion it walks at Speed. For the first second after a potion neither branch runs,
    /// so it stands still for the PowerUp animation. After that it moves at double speed, e.g.
    /// Speed 1.5 gives 3 units per second.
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
            // Triggered on every frame while victory holds.
            animator.SetTrigger("Win");
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            BaseHealth healthEnemy = col.gameObject.GetComponent<BaseHealth>();


            // Die when buff
            if (isPower)
            {
                // Die leaves CurrentHealth unchanged, so the knock-back below still runs on the
                // killed enemy.
                healthEnemy.Die();
            }

            if (healthEnemy.CurrentHealth > 0)
            {
                Rigidbody2D rbEnemy = col.gameObject.GetComponent<Rigidbody2D>();
                // Pushes the enemy along x by VelocityFightOff and keeps its y velocity.
                // CoStopFightOff clears the push 0.7 seconds later.
                rbEnemy.velocity = new Vector2(VelocityFightOff, rbEnemy.velocity.y);
                StartCoroutine(CoStopFightOff(rbEnemy));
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
            // isPower is never cleared, so the potion's effect lasts for the rest of this pirate's
            // life and raycast attacks stop.
            isPower = true;
            Destroy(col.gameObject);
            animator.Play("PowerUp");
            StartCoroutine(CoWaitPowerUp());
        }

        if (col.gameObject.tag == "Coin")
        {
            AudioManager.Instance.PlayGoldAudio();
            // Each coin adds 30 to the balance the HUD shows.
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
        // Runs once per potion, so damage triples each time: 10 becomes 30, then 90.
        Damage = 3 * Damage;
    }

    void Attack()
    {
        // Only colliders on the Enemy layer within distanceShoot to the right are hit.
        RaycastHit2D hitEnemy = Physics2D.Raycast(transform.position, Vector2.right, distanceShoot, layerEnemy);
        if (hitEnemy.collider != null)
        {
            // Strictly greater than CountDown, so a full cooldown must pass between attack
            // animations.
            if (hitEnemy.collider.gameObject.tag == "Enemy" && timer > CountDown)
            {
                isAttack = true;
                timer = 0;
                animator.Play("Attack");
            }
        }
        else
        {
            isAttack = false;
        }
    }

    public void Shoot(int _bulletCount)
    {
        // A count of 2 fires both guns 0.2 seconds apart, with a sound each. A count of 1 fires
        // gun 1 without sound. Any other count fires nothing.
        if (_bulletCount == 2)
        {
            StartCoroutine(CoDelayShootBullet());
        }

        if (_bulletCount == 1)
        {
            Instantiate(Bullet, ShootPositionGun1.position, transform.rotation);
        }
    }

    IEnumerator CoDelayShootBullet()
    {
        AudioManager.Instance.PlayShootAudio();
        Instantiate(Bullet, ShootPositionGun1.position, transform.rotation);
        yield return new WaitForSeconds(0.2f);
        AudioManager.Instance.PlayShootAudio();
        Instantiate(Bullet, ShootPositionGun2.position, transform.rotation);
    }
}
