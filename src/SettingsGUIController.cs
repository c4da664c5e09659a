using UnityEngine;

/// <summary>
/// The cookies dialog. Both handlers deactivate gui, so the dialog can be shown again later; Read
/// more first opens the cookies policy.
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
        Application.OpenURL(StaticStrings.cookiesPolicyUrl);
        gui.SetActive(false);
    }

    public void CloseDialog()
    {
        gui.SetActive(false);
    }
}
