/*
 * Shows the end-of-round screen chosen by the "GameOver" string stored in PlayerPrefs. Start first
 * adds this round's "Earning" to the stored "TotalEarning". For "LevelSkipped", "TimeUp", "Crash"
 * or "LevelComplete" it then activates the matching panel, fills its time and earning labels and
 * plays a clip. The two failure cases also show an ad unless the No_Ads key holds "True". The
 * button handlers leave the scene: MainMenuFun loads scene 0 at once, while NextFun and
 * RestartFunction start a two-second coroutine that loads scene 1. NextFun's coroutine first
 * raises "Level" by one, so the reloaded scene reads the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

    public GameObject crash;
    public GameObject timeUp;
    public GameObject levelComplete;
    public GameObject loading;

    public GameObject rateusnew;

    public GameObject SkipLevelDialog;

    public GameObject NextButton;

    public AudioClip levelCompleteClip;
    public AudioClip gameOverClip;
    AudioSource mAudioSource1;
    AudioSource mAudioSource2;

    public Text earningTxt;
    public Text timeupearningtext;
    public Text crashearningtext;

    public Text timeTxt;
    public Text timeuptimetext;
    public Text crashtimetext;

    public Text SkipLevelText;

    public int totalEarning;

    void Awake()
    {
       
    }
    void Start () {

        // Start runs once per scene load, so each visit adds the round's earning to the total
        // once; keys that were never set read as 0.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        PlayerPrefs.SetInt("TotalEarning", totalEarning);

        // These are separate ifs rather than else-if, but each compares the same string to a
        // different literal, so at most one branch runs.
        if (PlayerPrefs.GetString("GameOver") == "LevelSkipped")
        {
            SkipLevelText.text = "You Have Skipped Level : " + PlayerPrefs.GetInt("Level");
            SkipLevelDialog.SetActive(true);
        }

        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            timeUp.SetActive(true);
            if (PlayerPrefs.GetString(SharePreference.instance.No_Ads) != "True")
            {
                // "gameoveradd" alternates the ad call: odd counts use showUnityAds, and even
                // counts, including the unset 0, use showApplovinAds. The counter only advances
                // when an ad was requested, so the sequence is 0 for showApplovinAds, then 1 for
                // showUnityAds, and so on.
                if (PlayerPrefs.GetInt("gameoveradd") % 2 == 1)
                {
                    MyAdManager.Instance.showUnityAds();
                }
                else
                {
                    MyAdManager.Instance.showApplovinAds();
                }
                PlayerPrefs.SetInt("gameoveradd", PlayerPrefs.GetInt("gameoveradd") + 1);
            }

            timeuptimetext.text = " " + PlayerPrefs.GetInt("Time") + " Sec" ;
            timeupearningtext.text = " $ " + PlayerPrefs.GetInt("Earning");
            mAudioSource1 = gameObject.AddComponent<AudioSource>();
            mAudioSource1.clip = gameOverClip;
            mAudioSource1.Play();
        }
        if(PlayerPrefs.GetString("GameOver") == "Crash")
        {
            if (PlayerPrefs.GetString(SharePreference.instance.No_Ads) != "True")
            {
                if (PlayerPrefs.GetInt("gameoveradd") % 2 == 1)
                {
                    MyAdManager.Instance.showUnityAds();
                }
                else
                {
                    MyAdManager.Instance.showApplovinAds();
                }
                PlayerPrefs.SetInt("gameoveradd", PlayerPrefs.GetInt("gameoveradd") + 1);
            }
            crash.SetActive(true);
            crashtimetext.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
            crashearningtext.text = " $ " + PlayerPrefs.GetInt("Earning");
            mAudioSource1 = gameObject.AddComponent<AudioSource>();
            mAudioSource1.clip = gameOverClip;
            mAudioSource1.Play();
        }
        if(PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
            timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
            earningTxt.text = " $ " + PlayerPrefs.GetInt("Earning");
            mAudioSource2 = gameObject.AddComponent<AudioSource>();
            mAudioSource2.clip = levelCompleteClip;
            mAudioSource2.Play();
            // The next level is unlocked only when the finished level is the highest unlocked one.
            // For example, UnlockedLevel 4 with Level 4 becomes 5, while replaying Level 2 leaves
            // it at 4.
            if(PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            // Level 15 and above shows the completion panel without the Next button, and the check
            // further down shows it with Next for lower levels; together the two checks cover
            // every level value.
            if(PlayerPrefs.GetInt("Level") >= 15)
            {
                levelComplete.SetActive(true);
                NextButton.SetActive(false);
            }
            // The rate prompt appears on an even level only while RateUs is 0. Setting RateUs to 1
            // here keeps it from reappearing on later completions, whichever button the player
            // presses.
            if (PlayerPrefs.GetInt("Level") % 2 == 0 && PlayerPrefs.GetInt("RateUs") == 0)
            {
                rateusnew.SetActive(true);
                PlayerPrefs.SetInt("RateUs", 1);
            }
            if(PlayerPrefs.GetInt("Level") < 15)
            {
                levelComplete.SetActive(true);
                NextButton.SetActive(true);
            }
        }
	}

    /// <summary>
    /// Opens the store page and hides the prompt; when the prompt came from Start, RateUs is
    /// already 1.
    /// </summary>
    public void Rateusyes()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.examplestudio.beachbike");
        PlayerPrefs.SetInt("RateUs", 1);
        rateusnew.SetActive(false);
    }
    public void rateusno()
    {
        rateusnew.SetActive(false);
    }

    /// <summary>
    /// Waits two seconds while the loading panel shows, then reloads scene 1 with Level unchanged,
    /// so RestartFunction replays the same level.
    /// </summary>
    IEnumerator waitforLevelLoad()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(1);
        StopCoroutine(waitforLevelLoad());
    }

    IEnumerator waitforNextLevel()
    {
        yield return new WaitForSeconds(2);
        // Level is raised just before scene 1 loads, so the new scene picks up the following
        // level.
        PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);
        Application.LoadLevel(1);
        StopCoroutine(waitforNextLevel());
    }

    public void MainMenuFun()
    {
        if (PlayerPrefs.GetString(SharePreference.instance.No_Ads) != "True")
        {
            // Main-menu ads alternate on their own counter, "mainadd": even counts use
            // showUnityAds and odd counts use showChartboostAds.
            if (PlayerPrefs.GetInt("mainadd") % 2 == 0)
            {
                MyAdManager.Instance.showUnityAds();
            }
            else
            {
                MyAdManager.Instance.showChartboostAds();
            }
            PlayerPrefs.SetInt("mainadd", PlayerPrefs.GetInt("mainadd") + 1);
        }
        loading.SetActive(true);
        Application.LoadLevel(0);
    }

    public void NextFun()
    {
        // NextBtn counts presses of this button; the ad call that follows is made without checking
        // the No_Ads key.
        PlayerPrefs.SetInt("NextBtn", PlayerPrefs.GetInt("NextBtn") + 1);
        MyAdManager.Instance.showUnityAds();
        loading.SetActive(true);
        StartCoroutine(waitforNextLevel());
    }

    public void RestartFunction()
    {
        if (PlayerPrefs.GetString(SharePreference.instance.No_Ads) != "True")
        {
            MyAdManager.Instance.showChartboostAds();
        }
        loading.SetActive(true);
         StartCoroutine(waitforLevelLoad());
    }
}
