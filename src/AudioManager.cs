/*
 * Holds one persistent AudioSource that plays looping background music and every game sound
 * effect, reached through a static instance so other scripts need no reference. The music methods
 * replace the source's clip and loop it. The effect methods layer a one-shot over whatever is
 * playing. The sound on/off choice lives in PlayerPrefs under "Sound": ChangeSettingAudio flips
 * it, and Update re-applies it to the source's mute flag every frame.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first AudioManager to wake. Any later copy destroys its own GameObject in Awake.
    /// </summary>
    public static AudioManager instance;

    public AudioSource AudioSource;

    public AudioClip GamePlayMusic;
    public AudioClip MenuMusic;
    public AudioClip DrinkAudio;
    public AudioClip SwordAudio;
    public AudioClip HookAudio;
    public AudioClip RoomPlaceAudio;
    public AudioClip BombThrowAudio;
    public AudioClip RumAudio;
    public AudioClip BarrelPlaceAudio;
    public AudioClip PiratAudio;
    public AudioClip ShootAudio;
    public AudioClip VamprimeAudio;
    /// <summary>
    /// Indexed by PlayTakePirart; an index outside the array throws.
    /// </summary>
    public AudioClip[] TakePirart;
    public AudioClip WinAudio;
    public AudioClip MidNightAudio;
    public AudioClip EnemyAudio;
    public AudioClip CrabAudio;
    public AudioClip DefeatAudio;
    public AudioClip DeadAudio;
    public AudioClip DeadPeopleAudio;
    public AudioClip DeadCrabAudio;
    public AudioClip CoinAudio;
    public AudioClip GoldAudio;
    public AudioClip BuyAudio;
    public AudioClip BombaAudio;
    public AudioClip BombAudio;
    public AudioClip CarabinAudio;
    public AudioClip ClickAudio;
    public AudioClip ClickMapAudio;

    public static AudioManager Instance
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
        else
        {
            Destroy(gameObject);
        }

        // Keeps the manager alive across scene loads, so the menu and gameplay scenes share the
        // same AudioSource.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Mute is rebuilt from PlayerPrefs every frame, so setting AudioSource.mute anywhere else
        // lasts only until the next frame.
        UpdateAudioSetting();
    }

    // Game PlayGameMusic
    public void PlayGamePlayMusic()
    {
        // Swapping the clip restarts playback from the start of the new track. Loop is set after
        // Play and still applies to the track already playing.
        AudioSource.clip = GamePlayMusic;
        AudioSource.Play();
        AudioSource.loop = true;
    }

    public void NoPlayMusic()
    {
        // Only clears the clip. One-shot effects are unaffected because PlayOneShot takes its clip
        // as an argument.
        AudioSource.clip = null;
    }

    // Game PlayMenuMusic
    public void PlayMenuMusic()
    {
        AudioSource.clip = MenuMusic;
        AudioSource.Play();
        AudioSource.loop = true;
    }

    // PlayDrinkAudio
    public void PlayDrinkAudio()
    {
        // Effects use PlayOneShot on the music source, so they overlap the music rather than
        // replacing its clip, and they share its mute state.
        AudioSource.PlayOneShot(DrinkAudio);
    }

    // PlaySwordAudio
    public void PlaySwordAudio()
    {
        AudioSource.PlayOneShot(SwordAudio);
    }

    // PlayHookAudio
    public void PlayHookAudio()
    {
        AudioSource.PlayOneShot(HookAudio);
    }


    // PlayRoomPlaceAudio
    public void PlayRoomPlaceAudio()
    {
        AudioSource.PlayOneShot(RoomPlaceAudio);
    }

    // PlayBombThrowAudio
    public void PlayBombThrowAudio()
    {
        AudioSource.PlayOneShot(BombThrowAudio);
    }

    // PlayRumAudio
    public void PlayRumAudio()
    {
        AudioSource.PlayOneShot(RumAudio);
    }

    // PlayBarrelPlaceAudio
    public void PlayBarrelPlaceAudio()
    {
        AudioSource.PlayOneShot(BarrelPlaceAudio);
    }

    // PlayPiratAudio
    public void PlayPiratAudio()
    {
        AudioSource.PlayOneShot(PiratAudio);
    }

    // PlayShootAudio
    public void PlayShootAudio()
    {
        AudioSource.PlayOneShot(ShootAudio);
    }

    // PlayVamprimeAudio
    public void PlayVamprimeAudio()
    {
        AudioSource.PlayOneShot(VamprimeAudio);
    }

    // TakePirart
    public void PlayTakePirart(int _i)
    {
        // _i picks the clip, e.g. 0 plays the first entry.
        AudioSource.PlayOneShot(TakePirart[_i]);
    }


    // PlayWinAudio
    public void PlayWinAudio()
    {
        AudioSource.PlayOneShot(WinAudio);
    }

    // PlayMidNightAudio
    public void PlayMidNightAudio()
    {
        AudioSource.PlayOneShot(MidNightAudio);
    }

    // PlayEnemyAudio
    public void PlayEnemyAudio()
    {
        AudioSource.PlayOneShot(EnemyAudio);
    }

    // PlayCrabAudio
    public void PlayCrabAudio()
    {
        AudioSource.PlayOneShot(CrabAudio);
    }

    // PlayDefeatAudio
    public void PlayDefeatAudio()
    {
        AudioSource.PlayOneShot(DefeatAudio);
    }

    // PlayDeadAudio
    public void PlayDeadAudio()
    {
        AudioSource.PlayOneShot(DeadAudio);
    }

    // PlayDeadPeopleAudio
    public void PlayDeadPeopleAudio()
    {
        AudioSource.PlayOneShot(DeadPeopleAudio);
    }
    // PlayDeadCrabAudio
    public void PlayDeadCrabAudio()
    {
        AudioSource.PlayOneShot(DeadCrabAudio);
    }

    // PlayCoinAudio
    public void PlayCoinAudio()
    {
        AudioSource.PlayOneShot(CoinAudio);
    }

    // PlayGoldAudio
    public void PlayGoldAudio()
    {
        AudioSource.PlayOneShot(GoldAudio);
    }

    // PlayBuyAudio
    public void PlayBuyAudio()
    {
        AudioSource.PlayOneShot(BuyAudio);
    }

    // PlayBombaAudio
    public void PlayBombaAudio()
    {
        AudioSource.PlayOneShot(BombaAudio);
    }
    // PlayBombAudio
    public void PlayBombAudio()
    {
        AudioSource.PlayOneShot(BombAudio);
    }

    // PlayCarabinAudio
    public void PlayCarabinAudio()
    {
        AudioSource.PlayOneShot(CarabinAudio);
    }
    // PlayClickAudio
    public void PlayClickAudio()
    {
        AudioSource.PlayOneShot(ClickAudio);
    }

    // PlayClickMap
    public void PlayClickMap()
    {
        AudioSource.PlayOneShot(ClickMapAudio);
    }

    // ChangeSettingAudio
    public void ChangeSettingAudio()
    {
        // A nonzero value means sound is on, so this branch mutes and stores 0, and the other
        // unmutes and stores 1; each call toggles the setting. A missing key reads as 0, so until
        // the first toggle the game is muted.
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            AudioSource.mute = true;
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            AudioSource.mute = false;
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    void UpdateAudioSetting()
    {
        // Same mapping as ChangeSettingAudio: nonzero plays sound, zero mutes.
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            AudioSource.mute = false;
        }
        else
        {
            AudioSource.mute = true;
        }
    }
}
