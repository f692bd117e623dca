/*
 * On enemy death it stops the enemy's movement script, plays a sound, counts the kill, and drops
 * an item once enough kills build up for the current level.
 */
using UnityEngine;

public class EnemyHealth : BaseHealth
{
    public GameObject[] Items;
    public override void Die()
    {
        base.Die();
        // Stops the dead enemy from moving or attacking during the one-second delay before it is
        // destroyed.
        gameObject.GetComponent<MeleeEnemyController>().enabled = false;
        AudioManager.Instance.PlayDeadAudio();
        GameManager.Instance.EnemyDie += 1;
        DropItem();
    }


    // Drop item when die
    void DropItem()
    {
        // e.g. a rate of 3 drops an item on every third kill; the counter resets only when an item
        // drops. Random.Range with ints excludes 2, so only Items[0] or Items[1] is chosen.
        if (GameManager.Instance.EnemyDie >= GameManager.Instance.DropRateItem[UIManager.Instance.CurrentLevel])
        {
            GameManager.Instance.EnemyDie = 0;
            Instantiate(Items[Random.Range(0, 2)], transform.position, transform.rotation);
        }
    }

}
