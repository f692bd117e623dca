/*
 * Menu screen that starts the menu music and mirrors the sound setting on the audio button each
 * frame. On Play it fades to black before loading the GamePlay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour
{
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject ButtonSettingAudio;
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.Instance.PlayMenuMusic();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAudioSetting();
    }
    public void OnClickButtonPlay()
    {
        AudioManager.Instance.PlayClickAudio();
        StartCoroutine(PlayEffectFadeOut());
    }

    public IEnumerator PlayEffectFadeOut()
    {
        Image _effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);
        // Six steps with alpha 0, 0.2 and so on up to 1.0, each 0.1 seconds apart, so the fade
        // takes about 0.6 seconds, followed by 0.5 seconds of black. Realtime waits keep it
        // running when timeScale is 0.
        for (float i = 0; i <= 5; i++)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            _effectImage.color = new Color(0, 0, 0, i / 5);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadScene("GamePlay");

        // LoadScene finishes after this frame, so this line still runs and unfreezes time for the
        // new scene.
        Time.timeScale = 1;
    }

    void UpdateAudioSetting()
    {
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            AudioManager.Instance.AudioSource.mute = false;
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            AudioManager.Instance.AudioSource.mute = true;
            // A faded button, at alpha 0.3, shows that sound is off.
            ButtonSettingAudio.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        }
    }

    public void OnClickButtonChangeSettingAudio()
    {
        AudioManager.Instance.ChangeSettingAudio();
        Debug.Log(PlayerPrefs.GetInt("Sound"));
    }
}
