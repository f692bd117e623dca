/*
 * Holds shared fight state read by the unit scripts: the pause, fight, victory and defeat flags,
 * the player base's health and the coin balance. While fighting and not paused it advances a fight
 * timer and adds two coins about every second. Victory is checked each frame and fires once, after
 * the last scheduled spawn time has passed and no EnemyHealth remains in the scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first GameManager to wake is stored here. Later ones are left in place.
    /// </summary>
    public static GameManager instance;
    public LevelManager levelManager;
    public bool IsPause;
    public bool IsFight;
    public bool IsDragCharacter;
    public bool isVictory;
    public bool IsDefeat;
    public string LightWayName;
    public int MyMaxHealth;
    public int MyCurrentHealth;
    public int CurrentEnemy;
    public int CoinBuyPirates;
    public int CoinUnlockPirates;
    public int[] CoinsBeginLevel;
    public int[] DropRateItem;
    public int EnemyDie;
    public float timer;
    private float timeOneSecond;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        MyCurrentHealth = MyMaxHealth;
        UIManager.Instance.SetTextMyHealth(MyCurrentHealth);

        CoinUnlockPirates = PlayerPrefs.GetInt("CoinUnlockPirates");
    }

    void Update()
    {
        if (IsFight && !IsPause)
        {
            timer += Time.deltaTime;
            // A separate accumulator lets coin income tick on its own schedule while timer keeps
            // counting toward the spawn deadline.
            timeOneSecond += Time.deltaTime;
            AddCoinBuyPirates();

        }

        Victory();
    }

    public void Victory()
    {
        if (IsFight && !IsPause && timer >= levelManager.TimeSpawnAllEnemyInCurrentLevel)
        {
            // A dying enemy still counts here until its delayed Destroy removes it about a second
            // later. isVictory stops the panel and ad from repeating on later frames.
            if (FindObjectOfType<EnemyHealth>() == null && isVictory == false && IsDefeat == false)
            {
                timer = 0;
                isVictory = true;
                Debug.Log("Victory");
                UIManager.Instance.ShowVictory();
                AdsControl.Instance.showAds();
            }
        }
    }

    public void AddCoinBuyPirates()
    {
        if (timeOneSecond > 1)
        {
            // Resetting to 0 drops the overshoot, so each tick takes slightly over one second.
            timeOneSecond = 0;
            CoinBuyPirates += 2;
            UIManager.Instance.SetTextCoinBuyPirates(CoinBuyPirates);
        }
    }

}
