using UnityEngine;

public class SplashController : MonoBehaviour {
    
	void Start () {
        // Shows the splash for 3.5 seconds. "Main Menu" must be a scene in the build.
        Invoke("LoadSplash", 3.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void LoadSplash()
    {
       Application.LoadLevel("Main Menu");
    }
}
