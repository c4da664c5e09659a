/*
 * Sets up the main menu scene: time scale, saved sound state, frame rate, visible panels and coin
 * balance. It shows the cookies dialog once, then builds the level-select pages and scrolls them
 * to the page of the highest unlocked level. The menu buttons call MuteSounds, the panel toggles
 * and the store links.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
	[Header("GUI Prefabs")]
	[Space(10)]
	public GameObject LoadingGUI;
	public GameObject MenuGUI;
	public GameObject LevelSelectGUI;
	public GameObject ButtonsGUI;
	public GameObject DialogGUI;
	public GameObject CookiesGUI;
	
	[Header("Other Prefabs")]
	[Space(10)]
	public GameObject buttonPrefab;
	public GameObject levelSelectWorldView;

	public GameObject SoundButton;
	public Sprite[] soundSprites;

	// Use this for initialization
	void Start ()
	{	
		// Set back to 1 so menu animations and tweens run even if timeScale was left at another
		// value.
		Time.timeScale=1;
		DialogGUI.SetActive (false);
		
		// A nonzero stored value means muted, and soundSprites[1] is the muted icon.
		if (PlayerPrefs.GetInt (StaticStrings.PrefsPlayerSoundEnabled) > 0) {
			SoundButton.GetComponent<Image>().sprite=soundSprites[1];
			AudioListener.volume=0;
		}
		
		Application.targetFrameRate = StaticStrings.TargetFrameRate;
		
		// Only the first menu visit lands on the main menu; later visits also open level select.
		if (GameManager.Instance.firstStart) {
			GameManager.Instance.firstStart = false;			
			MenuGUI.SetActive(true);
			LevelSelectGUI.SetActive(false);
		} else {
			MenuGUI.SetActive(true);
			LevelSelectGUI.SetActive(true);
		}

		GameManager.Instance.coins = PlayerPrefs.GetInt (StaticStrings.PrefsCoins);
		// LevelButton.LoadLevel turns this panel on while GameScene loads.
		GameManager.Instance.loadingGUIMenu = LoadingGUI;

		CookiesGUI.SetActive (false);

		// The flag is saved as soon as the dialog shows, so it appears only once.
		if (StaticStrings.showCookiesDialog &&
			    PlayerPrefs.GetInt (StaticStrings.PrefsCookiesDialogDisplayed) == 0) {
			CookiesGUI.SetActive (true);
			PlayerPrefs.SetInt (StaticStrings.PrefsCookiesDialogDisplayed,1);
		}
		
		InitWorldsGUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void MuteSounds()
	{
		// Toggles the stored value between 0 and 1, and the volume and icon follow it.
		if (PlayerPrefs.GetInt (StaticStrings.PrefsPlayerSoundEnabled) == 0) {
			AudioListener.volume=0;
			SoundButton.GetComponent<Image>().sprite=soundSprites[1];
			PlayerPrefs.SetInt(StaticStrings.PrefsPlayerSoundEnabled,1);
		} else {
			AudioListener.volume=1;
			SoundButton.GetComponent<Image>().sprite=soundSprites[0];
			PlayerPrefs.SetInt(StaticStrings.PrefsPlayerSoundEnabled,0);
		}
	}
	
	public void ShowLevelSelectGUI()
	{
		LevelSelectGUI.SetActive(true);
	}

	public void ShowMainMenuGUI()
	{
		LevelSelectGUI.SetActive(false);
	}

	public void RateButton()
	{
		Application.OpenURL("market://details?id="+Application.identifier);
	}
	
	public void MoreGameButton()
	{
		Application.OpenURL("market://play.google.com/store/apps/developer?id=SysaVia Games");
	}
	
	void InitWorldsGUI()
	{
		Vector2 offsetMin=ButtonsGUI.GetComponent<RectTransform>().offsetMin;
		Vector2 offsetMax=ButtonsGUI.GetComponent<RectTransform>().offsetMax;
		// Scrolls straight to the page holding the highest unlocked level, e.g. level 45 gives
		// (45-1)/20 = 2 pages left and level 20 stays on the first page.
		int maxUnlockedPage = (PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl)-1)/20;
		
		// Both offsets move by the same amount, so the rect keeps its width. With no saved
		// maximum, GetInt returns 0 and (0-1)/20 truncates to 0.
		ButtonsGUI.GetComponent<RectTransform>().offsetMin=new Vector2(offsetMin.x-800*ButtonsGUI.transform.localScale.x*maxUnlockedPage,offsetMin.y);
		ButtonsGUI.GetComponent<RectTransform>().offsetMax=new Vector2(offsetMax.x-800*ButtonsGUI.transform.localScale.x*maxUnlockedPage,offsetMax.y);

		// One page for every 20 levels, rounded up.
		for (int i=0; i<Mathf.Ceil(StaticStrings.LevelsCount/20f); i++) {
			GameObject worldView=(GameObject)Instantiate(levelSelectWorldView);
			worldView.transform.SetParent(ButtonsGUI.transform,false);
			worldView.GetComponent<LevelSelectWorldView>().Init(i);
		}
	}
}
