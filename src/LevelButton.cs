/*
 * Handles one level tile on the level-select page. InitButton places the tile and reads its
 * unlocked flag and star count from PlayerPrefs keys ending in the level number. LoadLevel opens
 * GameScene only for unlocked tiles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelButton : MonoBehaviour
{
	
	public GameObject textObject;
	public GameObject castleImage;
	public GameObject stars;
	public Sprite lockedSprite;
	public Sprite[] starsSprites;

	private Text text;
	private bool locked;
	private int lvl;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void InitButton(int lvl, Vector2 position)
	{
		this.lvl=lvl;
		text=textObject.GetComponent<Text>();
		GetComponent<RectTransform>().localPosition=position;
		int levelUnlocked=PlayerPrefs.GetInt(StaticStrings.PrefsUnlockedLevels+lvl);
		int starsCollected=PlayerPrefs.GetInt(StaticStrings.PrefsStars+lvl);
			// Level 1 is always open; other levels need their flag unless UnlockAllLevels is set.
			if(levelUnlocked==0 && lvl>1  && StaticStrings.UnlockAllLevels==false)
			{
				textObject.SetActive(false);
				GetComponent<Image>().sprite=lockedSprite;
				locked=true;
				stars.SetActive(false);
			}else{
				// Every tenth level shows the castle image instead of its number.
				if(lvl % 10 == 0)
				{
					textObject.SetActive(false);
					castleImage.SetActive(true);
				}
				text.text=lvl.ToString();
				locked=false;
			if(starsCollected != 0)
			{
				// A count of 1 uses starsSprites[0], so the array needs one sprite for each
				// possible count.
				stars.GetComponent<Image>().sprite = starsSprites[starsCollected-1];
			}else{
				stars.SetActive(false);
			}
		}
	}
	
	public void LoadLevel()
	{
		if(!locked)
		{
			GameObject.Find("MenuController").GetComponent<AudioSource>().Stop();
			GameManager.Instance.loadingGUIMenu.SetActive(true);
			// Set before the scene loads so the game scene can read which level to play.
			GameManager.Instance.CurrentLevel=lvl;
			SceneManager.LoadScene("GameScene");
		}
	}
}
