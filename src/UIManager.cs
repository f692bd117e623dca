/*
 * Drives the gameplay scene's interface and game flow as a singleton reached through Instance.
 * Button handlers start levels, pause, resume, retry and leave. They reset GameManager's health,
 * coins, enemy count and flags, and set Time.timeScale. Other code calls ShowVictory or
 * ShowPanelDefeat to end a level. Progress lives in PlayerPrefs: a FirtsPlay flag for the
 * tutorial, a Sound flag polled every frame, CoinUnlockPirates, and a best star count keyed by the
 * zero-based level index. During first play, starting a level holds back enemy spawning until
 * DragHander places a unit and calls SpawnEnemyCurrentLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    public LevelManager levelManager;

    public GameObject PanelSelectLevel;
    public GameObject PanelUnlockCharacter;
    public GameObject PanelGamePause;
    public GameObject PanelVictory;
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject PanelDefeat;

    public GameObject ButtonSettingAudio;
    public GameObject ButtonSettingAudioGameplay;

    // GameObject to Tutorial
    public GameObject PanelTutorialUnlockCharacter; // -- UnlockPirates
    public GameObject Knife3; // -- UnlockPirates
    public GameObject PanelTutorialClickMap; // -- ButtonMap
    public GameObject Knife2; // -- ButtonMap
    public GameObject PanelTutorial; // -- Level-0
    public GameObject PanelTutorial2; // -- Move left
    public GameObject EnemyTutorial; // --Spawm enemy

    public GameObject[] CoinsVictory;

    // Text
    public Text TextMyHealth;
    public Text TextCurrentEnemy;
    public Text TextCoinsBuyPirates;
    public Text TextCoinUnlockPiraves;

    public int CurrentLevel;

    private void Awake()
    {
        // Only the first UIManager to wake becomes the instance. A later one is not reachable
        // through Instance.
        if(instance == null)
        {
            instance = this;
        }
    }
    private void Start()
    {
        StartCoroutine(PlayEffectFadeIn());

        // On first play the tutorial opens and the player is given 2 unlock coins. The coins are
        // also written to PlayerPrefs, because UnlockPirates checks the stored value.
        if (PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            PanelTutorialUnlockCharacter.SetActive(true);
            GameManager.Instance.CoinUnlockPirates = 2;
            PlayerPrefs.SetInt("CoinUnlockPirates", GameManager.Instance.CoinUnlockPirates);
            SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);
        }
    }

    private void Update()
    {
        UpdateAudioSetting();
    }

    private void UpdateAudioSetting()
    {
        // Any Sound value other than 0 means sound on. A value of 0, which is also what an unset key
        // returns, mutes the audio and dims both sound buttons to 30% alpha.
        if(PlayerPrefs.GetInt("Sound") != 0)
        {
            AudioManager.Instance.AudioSource.mute = false;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            ButtonSettingAudioGameplay.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }else
        {
            AudioManager.Instance.AudioSource.mute = true;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
            ButtonSettingAudioGameplay.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        }
    }

    public void OnClickButtonUnlockCharacter()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelSelectLevel.SetActive(false);
        PanelUnlockCharacter.SetActive(true);
        SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);

        if(PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            PanelTutorialUnlockCharacter.SetActive(false);
            Knife3.SetActive(true);
        }
    }
    public void OnClickButtonMap()
    {
        AudioManager.Instance.PlayClickMap();
        PanelSelectLevel.SetActive(true);
        PanelUnlockCharacter.SetActive(false);

        if (PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            Knife2.SetActive(true);
            PanelTutorialClickMap.SetActive(false);
        }
    }

    public void OnClickButtonPauseGame()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelGamePause.SetActive(true);
        GameManager.Instance.IsPause = true;

        // A time scale of zero freezes everything driven by Time.deltaTime, including unit, bullet
        // and bomb timers and WaitForSeconds coroutines, until resume or a scene load sets it back
        // to 1.
        Time.timeScale = 0;

        // Ads
        AdsControl.Instance.showAds();
    }
    public void OnClickButtonRusume()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelGamePause.SetActive(false);
        GameManager.Instance.IsPause = false;

        Time.timeScale = 1;
    }
    public void OnClickButtonHome()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.PlayMenuMusic();
        // Reloading the scene rebuilds every scene object. The time scale is reset as well because
        // it is global and survives scene loads.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Clears all units and enemies, sets health to a fixed 100, closes the pause panel and
    /// unfreezes time.
    /// </summary>
    public void OnClickButtonRetry()
    {
        AudioManager.Instance.PlayClickAudio();

        // Delete all pirates
        GameObject[] gaPirates = GameObject.FindGameObjectsWithTag("Pirates");
        for (int i = 0; i < gaPirates.Length; i++)
        {
            Destroy(gaPirates[i]);
        }

        // Delete all enemy
        GameObject[] gaEnemys = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < gaEnemys.Length; i++)
        {
            Destroy(gaEnemys[i]);
        }

        GameManager.Instance.MyCurrentHealth = 100;
        PanelGamePause.SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.IsPause = false;
    }

    public void SetTextMyHealth(int _myCurrentHealth)
    {
        TextMyHealth.text = _myCurrentHealth.ToString();
    }

    public void OnClickButtonLevel(int _level)
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.NoPlayMusic();

        // Buttons pass a one-based level, while CurrentLevel is zero-based. For example, button 3
        // gives CurrentLevel 2, which reads CoinsBeginLevel[2] and stores stars under the key "2".
        CurrentLevel = _level - 1;
        StartCoroutine(PlayEffectFadeOut());
        StartCoroutine(PlayEffectFadeIn());
        StartCoroutine(CoDelayTimePlayMusic());

        GameManager.Instance.timer = 0;
        GameManager.Instance.isVictory = false;
        GameManager.Instance.IsFight = true;
        GameManager.Instance.IsPause = false;

        PanelSelectLevel.SetActive(false);
        // On first play the enemy spawn is held back so the tutorial can run. DragHander later
        // calls SpawnEnemyCurrentLevel.
        if(PlayerPrefs.GetInt("FirtsPlay") != 0)
        {
            levelManager.SelectLevel(CurrentLevel);
        }
        levelManager.TimeSpawnAllEnemysInLevel(CurrentLevel);
        SetTextEnemy(levelManager.CountEnemysInLevel);
        GameManager.Instance.CurrentEnemy = levelManager.CountEnemysInLevel;
        // Each start refills health to MyMaxHealth and loads the level's own starting coins, so a
        // replay never carries over the last attempt.
        GameManager.Instance.MyCurrentHealth = GameManager.Instance.MyMaxHealth;
        SetTextMyHealth(GameManager.Instance.MyCurrentHealth);
        HideCoinsVictory();

        // Coin to buy pirates:
        GameManager.Instance.CoinBuyPirates = GameManager.Instance.CoinsBeginLevel[CurrentLevel];
        SetTextCoinBuyPirates(GameManager.Instance.CoinBuyPirates);

        // Defeat:
        GameManager.Instance.IsDefeat = false;

        // Tutorial
        if (PlayerPrefs.GetInt("FirtsPlay") == 0)
        {
            Knife2.SetActive(false);
            PanelTutorial.SetActive(true);
        }

        Time.timeScale = 1;
    }

    /// <summary>
    /// Starts the current level's enemy spawn that OnClickButtonLevel held back during first play.
    /// </summary>
    public void SpawnEnemyCurrentLevel()
    {
        levelManager.SelectLevel(CurrentLevel);
    }

    /// <summary>
    /// The music cue is delayed 0.3 seconds, and gameplay music follows 3 seconds later. Both waits
    /// use scaled time, so pausing stretches them.
    /// </summary>
    IEnumerator CoDelayTimePlayMusic()
    {
        yield return new WaitForSeconds(0.3f);
        AudioManager.Instance.PlayMidNightAudio();
        yield return new WaitForSeconds(3f);
        AudioManager.Instance.PlayGamePlayMusic();
    }

    private void HideCoinsVictory()
    {
        // CoinsVictory must hold at least five entries.
        for(int i = 0; i < 5; i++)
        {
            CoinsVictory[i].SetActive(false);
        }
    }
    public void SetTextEnemy(int _currentEnemy)
    {
        TextCurrentEnemy.text = _currentEnemy.ToString();
    }

    public void ShowVictory()
    {
        AudioManager.Instance.PlayWinAudio();
        PanelVictory.SetActive(true);
        StartCoroutine(CoSetCoinVictory());
        
    }

    IEnumerator CoSetCoinVictory()
    {
        // Integer division turns health into stars: 100 gives 5, 59 gives 2 and 19 gives 0.
        // CoinsVictory must be at least this long.
        int CountCoins = GameManager.Instance.MyCurrentHealth / 20;
        
        // Only an improvement on the stored best for this level is paid out. If the best was 2 and
        // the player now earns 4, 2 coins are added and 4 becomes the new best.
        if(CountCoins > PlayerPrefs.GetInt(CurrentLevel.ToString()))
        {
            GameManager.Instance.CoinUnlockPirates = GameManager.Instance.CoinUnlockPirates + (CountCoins - PlayerPrefs.GetInt(CurrentLevel.ToString()));
            PlayerPrefs.SetInt("CoinUnlockPirates", GameManager.Instance.CoinUnlockPirates);
            SetTextCoinUnLockPirates(GameManager.Instance.CoinUnlockPirates);

            PlayerPrefs.SetInt(CurrentLevel.ToString(), CountCoins);
        }

        // Stars are revealed one per second with a sound.
        for (int i = 0; i < CountCoins; i++)
        {
            yield return new WaitForSeconds(1f);
            CoinsVictory[i].SetActive(true);
            AudioManager.Instance.PlayCoinAudio();
        }
    }

    public void OnClickButtonNext()
    {
        AudioManager.Instance.PlayMenuMusic();
        // Reloading the scene returns to level select, which rebuilds its state from PlayerPrefs.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }
    public void OnClickButtonRetryGame()
    {
        AudioManager.Instance.PlayClickAudio();

        // Delete all pirates
        GameObject[] gaPirates = GameObject.FindGameObjectsWithTag("Pirates");
        for (int i = 0; i < gaPirates.Length; i++)
        {
            Destroy(gaPirates[i]);
        }

        // Delete all enemy
        GameObject[] gaEnemys = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < gaEnemys.Length; i++)
        {
            Destroy(gaEnemys[i]);
        }

        PanelVictory.SetActive(false);
        PanelDefeat.SetActive(false);
        // Adding 1 converts the zero-based CurrentLevel back to the one-based number
        // OnClickButtonLevel expects.
        OnClickButtonLevel(CurrentLevel + 1);
    }

    public void SetTextCoinBuyPirates(int _coins)
    {
        TextCoinsBuyPirates.text = _coins.ToString();
    }
    public void SetTextCoinUnLockPirates(int _coin)
    {
        TextCoinUnlockPiraves.text = _coin.ToString();
    }

    /// <summary>
    /// Alpha steps from 1 down to 0 by 0.2 every 0.1 seconds, then the overlay is hidden, about 0.6
    /// seconds in all.
    /// </summary>
    public IEnumerator PlayEffectFadeIn()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        for (int i = 5; i >= 0; i--)
        {
            effectImage.color = new Color(0, 0, 0, (float)i / 5);
            yield return new WaitForSeconds(0.1f);
        }
        PanelEffectFadeInFadeOut.SetActive(false);
    }

    /// <summary>
    /// Alpha steps from 0 up to 1, and the overlay is left active and opaque at the end.
    /// </summary>
    public IEnumerator PlayEffectFadeOut()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        for (int i = 0; i <= 5; i++)
        {
            yield return new WaitForSeconds(0.1f);
            effectImage.color = new Color(0, 0, 0, (float)i / 5);
        }
    }

    public void ShowPanelDefeat()
    {
        AudioManager.Instance.PlayDefeatAudio();
        PanelDefeat.SetActive(true);
    }

    public void OnClickBackToMainMenu()
    {
        AudioManager.Instance.PlayClickAudio();
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }

    public void OnClickButtonChangeSettingAudio()
    {
        AudioManager.Instance.ChangeSettingAudio();
    }

    // Setting Game Tutorial
    public void OnClickNextTutorial()
    {
        // The tutorial enemy always appears at the fixed point (10, 0.9).
        Vector3 EnemyPos = new Vector3(10f, 0.9f, 0);
        PanelTutorial.SetActive(false);
        Instantiate(EnemyTutorial, EnemyPos, transform.rotation);
        PanelTutorial2.SetActive(true);
    }
    public void HideAllToturial()
    {
        // Hides every tutorial panel and pointer at once, whichever step the tutorial reached.
        PanelTutorialUnlockCharacter.SetActive(false);
        Knife3.SetActive(false);
        PanelTutorialClickMap.SetActive(false);
        Knife2.SetActive(false);
        PanelTutorial.SetActive(false);
        PanelTutorial2.SetActive(false);
    }
}
