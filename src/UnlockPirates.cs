/*
 * Handles a shop entry for buying a unit with unlock coins. A click succeeds only when the stored
 * coin balance covers Price and the unit is not yet bought. It then writes a flag keyed by this
 * object's name, deducts the coins, saves them and updates the label. Update redraws the recruited
 * state from that flag each frame, and an UnlockPiratesGamePlay object with the same name reads
 * the same flag. During first play, a purchase moves the tutorial from the shop step to the map
 * step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnlockPirates : MonoBehaviour, IPointerClickHandler
{
    public bool isUnlock = false;
    public int Price;

    // GameObject
    public GameObject CoinObject;
    public GameObject TextCoin;
    public GameObject TextRecruited;

    private void Update()
    {
        if (PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            isUnlock = true;
            gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            CoinObject.SetActive(false);
            TextCoin.SetActive(false);
            TextRecruited.SetActive(true);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The balance is checked in PlayerPrefs but deducted from GameManager's copy. Saving after
        // each change keeps the two equal.
        if (PlayerPrefs.GetInt("CoinUnlockPirates") >= Price && isUnlock == false)
        {
            AudioManager.Instance.PlayBuyAudio();

            isUnlock = true;
            PlayerPrefs.SetInt(gameObject.name, 1);
            GameManager.Instance.CoinUnlockPirates -= Price;
            PlayerPrefs.SetInt("CoinUnlockPirates", GameManager.Instance.CoinUnlockPirates);
            UIManager.Instance.SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);

            // Setting Game Tutorial
            if (PlayerPrefs.GetInt("FirtsPlay") == 0)
            {
                UIManager.Instance.Knife3.SetActive(false);
                UIManager.Instance.PanelTutorialClickMap.SetActive(true);
            }
            
        }
    }
}
