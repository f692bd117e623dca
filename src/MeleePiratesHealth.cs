/*
 * A pirate's death adds a sound and disables its movement script during the one-second removal
 * delay.
 */
using UnityEngine;

public class MeleePiratesHealth : BaseHealth
{
    public override void Die()
    {
        base.Die();
        AudioManager.Instance.PlayDeadPeopleAudio();
        gameObject.GetComponent<MeleePiratesController>().enabled = false;
    }
    
}
