using UnityEngine;

public class LevelSelectionButton : MonoBehaviour {

    public GameObject maincamera;
    LevelSelection levelSelectionObj;
	// Use this for initialization
	void Start () {
        // Needs a LevelSelection on maincamera.
        levelSelectionObj = maincamera.GetComponent<LevelSelection>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The button's own name carries the level number.
    /// </summary>
    public void GetName()
    {
        string levelName = gameObject.name;
        levelSelectionObj.LoadLevel(levelName);
    }
}
