using UnityEngine;

public class Preference : MonoBehaviour {


    public Camera mainCamera;
    
	// Use this for initialization
	void Start () {


	    // Forces a 9:16 portrait aspect (0.5625) whatever the screen size, and asks for 60 fps.
	    mainCamera.aspect = 9.0f/16;
        
        Application.targetFrameRate = 60;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
