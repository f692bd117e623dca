/*
 * Tracks hit points for a unit, shrinks a health bar on each hit, and plays a death animation
 * before removing the object. Subclasses override TakeDamage or Die to add behaviour.
 */
using UnityEngine;

/// <summary>
/// An attribute that accepts a Type and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {

    }
}

public class BaseHealth : MonoBehaviour
{
    public int MaxHealth;
    public int CurrentHealth;
    public GameObject HealthSlide;
    protected Animator animator;
    void Start()
    {
        // Overwrites any inspector value, so every unit starts at full health.
        CurrentHealth = MaxHealth;
        animator = GetComponent<Animator>();
    }

    public virtual void TakeDamage(int _damage)
    {
        if (CurrentHealth > 0)
        {
            CurrentHealth -= _damage;
            HealthSlide.SetActive(true);
            UpdateHealthSlide(CurrentHealth, MaxHealth);
        }

        // e.g. 5 health and 8 damage gives -3, which is clamped to 0 before Die.
        if (CurrentHealth <= 0)
        {
            CurrentHealth = 0;
            Die();
        }
    }

    void UpdateHealthSlide(int _currentHealth, int _maxHealth)
    {
        // The float cast keeps the fraction: 30 of 100 scales child 0 to 0.3 in x, where integer
        // division would give 0.
        HealthSlide.transform.GetChild(0).localScale = new Vector3((float)_currentHealth / _maxHealth, 1, 1);
    }

    public virtual void Die()
    {
        animator.SetTrigger("Die");
        // Removal waits one second so the "Die" animation can play.
        Destroy(gameObject, 1);
        HealthSlide.SetActive(false);
    }
}
