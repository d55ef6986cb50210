/*
 * Runs a timed splash on its own camera. After 1 s the background brightens by 0.01 per channel
 * each frame until blue reaches 1. From 3.5 s it darkens by 0.02 per frame until blue reaches 0,
 * and at 4.5 s the Cover scene loads.
 */
using UnityEngine;

public class UI_Loading : MonoBehaviour {
    private Camera _MainCamera;
    private bool _StartColorChange;
    private bool _StartColorChangeBack;
    public Transform _title;

	// Use this for initialization
	void Start () 
    {
        _MainCamera = transform.GetComponent<Camera>();
        Invoke("StartColorChange", 1f);
        Invoke("StartColorChangeBack", 3.5f);

        Invoke("OnLoaded", 4.5f);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Only the blue channel is tested, and the steps are per frame rather than scaled by time,
        // so the fade speed follows the frame rate. Starting from black, brightening takes about
        // 100 frames.
        if (_MainCamera.backgroundColor.b < 1f && _StartColorChange == true)
        {
            _MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r + 0.01f, _MainCamera.backgroundColor.g + 0.01f, _MainCamera.backgroundColor.b + 0.01f);
        }

        if (_MainCamera.backgroundColor.b > 0f && _StartColorChangeBack == true)
        {
            _MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r - 0.02f, _MainCamera.backgroundColor.g - 0.02f, _MainCamera.backgroundColor.b - 0.02f);
        }
	}

    void StartColorChange()
    {
        _StartColorChange = true;
    }

    void StartColorChangeBack()
    {
        // Clearing the first flag stops the brightening, so the two branches of Update never both
        // change the color in the same frame.
        _StartColorChange = false;
        _StartColorChangeBack = true;
    }

    void OnLoaded()
    {
        Application.LoadLevel("Cover");
    }
}
