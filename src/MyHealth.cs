/*
 * Handles damage to the player's base, whose health lives in GameManager rather than locally. At
 * zero it flags defeat and sets IsPause, which stops every Update gated on it, then shows the
 * defeat panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyHealth : BaseHealth
{
    public override void TakeDamage(int _damage)
    {
        // Read first so hits from several enemies subtract from the same shared total, which is
        // written back at the end.
        CurrentHealth = GameManager.Instance.MyCurrentHealth;
        if (CurrentHealth > 0)
        {
            AudioManager.Instance.PlayEnemyAudio();
            CurrentHealth -= _damage;
            UIManager.Instance.SetTextMyHealth(CurrentHealth);

        }

        if (CurrentHealth <= 0)
        {
            CurrentHealth = 0;
            GameManager.Instance.IsPause = true;
            GameManager.Instance.IsFight = true;
            GameManager.Instance.IsDefeat = true;
            UIManager.Instance.ShowPanelDefeat();
        }

        GameManager.Instance.MyCurrentHealth = CurrentHealth;
    }
}
