using UnityEngine;

public class UI_Loading : MonoBehaviour {
    private Camera _MainCamera;
    private bool _StartColorChange;
    private bool _StartColorChange1;
    public Transform _title;

	// Use this for initialization
	void Start () 
    {
        _MainCamera = transform.GetComponent<Camera>();
        Invoke("StartColorChange", 1f);
        Invoke("StartColorChange1", 3.5f);

        Invoke("OnLoaded", 4.5f);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (_MainCamera.backgroundColor.b < 1f && _StartColorChange == true)
        {
            _MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r + 0.01f, _MainCamera.backgroundColor.g + 0.01f, _MainCamera.backgroundColor.b + 0.01f);
        }

        if (_MainCamera.backgroundColor.b > 0f && _StartColorChange1 == true)
        {
            _MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r - 0.02f, _MainCamera.backgroundColor.g - 0.02f, _MainCamera.backgroundColor.b - 0.02f);
        }
	}

    void StartColorChange()
    {
        _StartColorChange = true;
    }

    void StartColorChange1()
    {
        _StartColorChange = false;
        _StartColorChange1 = true;
    }

    void OnLoaded()
    {
        Application.LoadLevel("Cover");
    }
}
