/*
 * Drives a level-select button from stored progress each frame. NameLevel is both the PlayerPrefs
 * key for this level's best stars and an integer, so the previous level's key is NameLevel minus
 * one. For example, level "3" unlocks once key "2" holds a non-zero star count. A level with its
 * own stars shows as cleared. This matches the zero-based keys UIManager writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
    public bool IsUnLock = false;
    public Text TextCoinVictory;
    public string NameLevel;

    private void Update()
    {
        SetCoinVictoryInLevel(NameLevel);
        Unlock();
    }

    private void SetCoinVictoryInLevel(string nameLevel)
    {
        TextCoinVictory.text = PlayerPrefs.GetInt(nameLevel).ToString();
    }

    private void Unlock()
    {
        // Unlock button
        if(PlayerPrefs.GetInt((int.Parse(NameLevel) - 1).ToString()) != 0 && IsUnLock == false)
        {
            IsUnLock = true;
            // Child 1 is shown on unlock and hidden again once the level is cleared.
            transform.GetChild(1).gameObject.SetActive(true);
            gameObject.GetComponent<Button>().enabled = true;
        }

        // Lock Level
        if(PlayerPrefs.GetInt(NameLevel) != 0)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            gameObject.GetComponent<Image>().color = new Color(1,1,1,1);

            // Show Victory
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
