using UnityEngine;

/// <summary>
/// Both handlers only deactivate gui, so the dialog can be shown again later.
/// </summary>
public class SettingsGUIController : MonoBehaviour
{
    public GameObject gui;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OpenBrowserAndReadMore()
    {
        gui.SetActive(false);
    }

    public void CloseDialog()
    {
        gui.SetActive(false);
    }
}
