/*
 * Each frame, once the PlayerPrefs flag keyed by this object's name equals 1, shows the unit and
 * its banner and hides the lock. Nothing here relocks it.
 */
using UnityEngine;

public class UnlockPiratesGamePlay : MonoBehaviour
{
    public bool isUnlock = false;
    public GameObject Pirates;
    public GameObject Banner;
    public GameObject Lock;

    private void Update()
    {
        UnlockPirates();
    }

    private void UnlockPirates()
    {
        if (PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            isUnlock = true;
            Pirates.SetActive(true);
            Banner.SetActive(true);
            Lock.SetActive(false);
        }
    }
}
