/*
 * Drives the level-selection panel. On enable it makes sure at least level 1 is unlocked, clears
 * the overlay image on each unlocked button and resets Level to 1; on start it lights star icons
 * from per-level PlayerPrefs strings. A level button's name goes to LoadLevel, which takes the
 * trailing one or two characters as the level number and stores it in Level. Through
 * nextButtonFunction it then either loads scene 1 or shows the lock dialog with an ad. Escape and
 * the back button swap this panel and its script object for the vehicle-selection ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

    public GameObject[] Levels;
    public GameObject[] VehicleList;
    public GameObject[] stars;
    public Button[] levelButton;
    public GameObject backButton;
    public GameObject loading;
    public GameObject lockDialog;
    public GameObject lockDialogOkButton;
    public GameObject levelSelectionPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject levelSelectionScript;
    public GameObject vehicleSelectionScript;
    public int pageNo;
    public int unlockLevelNum;
    public int levelNum = 1;

    public string levelstarpref;
    public GameObject shoppopup;

    public GameObject NoVideoAvailable_PopUp;

    public void close()
    {
        shoppopup.SetActive(false);
    }
    void Start () {
        levelstars();
	}
    public void levelstars()
    {
        // Each level's record is a PlayerPrefs string keyed by its number, with two
        // space-separated fields; the second field is the star count, as in "1 0" for level 1 with
        // no stars. Missing keys read as empty and are skipped. The k-th child of the button's
        // second child is one star icon, so a count of 2 lights the first two.
        for(int i = 0; i < 20; i++)
        {
            string leveldata = PlayerPrefs.GetString((i + 1).ToString());
            
            string[] totalstar = leveldata.Split(' ');

            if (leveldata == string.Empty)
            {
                continue;
               
            }
            for(int k = 0; k < int.Parse(totalstar[1]);k++)
            {
                levelButton[i].transform.GetChild(1).GetChild(k).gameObject.SetActive(true);
            }
           
           
            }
    }
    public void show_shop()
    {
        shoppopup.SetActive(true);
    }
    void OnEnable () {
        // A zero UnlockedLevel means there is no stored progress, so level 1 is unlocked and given
        // an empty star record before the count is read.
        if(PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel",1);
            PlayerPrefs.SetString("1", "1 0");
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        // Level is reset to 1 every time the panel is enabled; LoadLevel overwrites it once a
        // button is picked.
        pageNo = 1;
        levelNum = 1;
        unlockLevels(unlockLevelNum);
        setLevelDefault();
	}
	
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            vehicleSelectionScript.SetActive(true);
            levelSelectionScript.SetActive(false);
            vehicleSelectionPanel.SetActive(true);
            levelSelectionPanel.SetActive(false);
        }

        // On Android, holding Home, Escape or Menu sets the "unityad" flag to 0 on every frame the
        // key is down.
        if (Application.platform == RuntimePlatform.Android)
        {
            if ((Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape)) || Input.GetKey(KeyCode.Menu))
            {
                PlayerPrefs.SetInt("unityad", 0);
                return;
            }
        }
    }

    public void nextButtonFunction()
    {
        // Levels up to and including unlockLevelNum load. For example, with 3 unlocked, levels 1
        // to 3 open scene 1, while level 4 shows an ad and the lock dialog.
        if (unlockLevelNum >= levelNum)
        {
            loading.SetActive(true);
            SceneManager.LoadScene(1);
        }
        else
        {
            MyAdManager.Instance.showUnityAds();
            lockDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Makes the first child image transparent on the first num buttons, or on all of them when
    /// num exceeds levelButton.Length.
    /// </summary>
    void unlockLevels(int num)
    {
        for (int i = 0; i < num && i < levelButton.Length; i++)
        {
            levelButton[i].transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        }
    }

    void setLevelDefault()
    {
        PlayerPrefs.SetInt("Level",1);
    }

    public void WatchVideoNow()
    {
        MyAdManager.Instance.RewardedVideo();
    }

    public void closevideo()
    {
        NoVideoAvailable_PopUp.SetActive(false);
    }

    public void LoadLevel(string levelName)
    {
        setLevelDefault();
        string levelNumString;
        // Names longer than six characters use their last two characters as the number, and
        // shorter ones use only the last character. So a name such as "Level7" gives 7 and
        // "Level12" gives 12, which relies on the prefix having exactly that length.
        if (levelName.Length>6)
        {
            levelNumString = "" + levelName[levelName.Length - 2] + levelName[levelName.Length - 1];
        }
        else
        {
            levelNumString = "" + levelName[levelName.Length - 1];
        }
        
        levelNum = int.Parse(levelNumString);
        PlayerPrefs.SetInt("Level",levelNum);
        // The dialog state set here is applied again by nextButtonFunction, which also loads the
        // scene when the level is unlocked.
        if (unlockLevelNum>=levelNum)
        {
            lockDialog.SetActive(false);
        }
        else
        {
            lockDialog.SetActive(true);
        }
        nextButtonFunction();
    }

    public void OkButtonClick()
    {
        lockDialog.SetActive(false);
    }

    public void BackButton()
    {
            MyAdManager.Instance.showUnityAds();
        loading.SetActive(true);
        VehicleList[0].SetActive(true);
        // Shows the loading panel and enables the first vehicle object; after one second,
        // WaitforBack swaps the panels back and hides the loading panel.
        StartCoroutine("WaitforBack");
    }

    IEnumerator WaitforBack()
    {
        yield return new WaitForSeconds(1.0F);
        vehicleSelectionScript.SetActive(true);
        levelSelectionScript.SetActive(false);
        vehicleSelectionPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);
        loading.SetActive(false);
    }

    public void unlocklevelbutton()
    {
        // Raises the stored unlock count by one and refreshes the button overlays at once;
        // "unlockleveladd" records that this path was taken.
        PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel")+1);
        PlayerPrefs.SetInt("unlockleveladd", 1);

        unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        unlockLevels(unlockLevelNum);
    }
}
