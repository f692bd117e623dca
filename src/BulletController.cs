/*
 * Moves the bullet along its local right axis at Speed units per second and, on its first trigger
 * contact with a living enemy, applies Damage through TakeDamageEnemy and destroys itself.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float Speed;
    public int Damage;

    public void Update()
    {
        transform.Translate(Vector3.right * Speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            BaseHealth healthEnemy = col.gameObject.GetComponent<BaseHealth>();
            // Enemies already at zero health are ignored, so the bullet passes through a dying
            // enemy instead of being spent on it.
            if (healthEnemy.CurrentHealth > 0)
            {
                TakeDamageEnemy(healthEnemy, col);
                Destroy(gameObject);
            }
        }
    }
    public virtual void TakeDamageEnemy(BaseHealth _healthEnemy, Collider2D _col)
    {
        _healthEnemy.TakeDamage(Damage);
    }
}
