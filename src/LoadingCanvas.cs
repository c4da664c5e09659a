using UnityEngine;
using UnityEngine.UI;

public class LoadingCanvas : MonoBehaviour
{

	public GameObject background;
	public GameObject text;
	
	public Sprite[] backgrounds;
	
	// Use this for initialization
	void Start ()
	{
		// Background per 20-level world: level 21 gives (21-1)/20 = 1. CurrentLevel must be at
		// least 1.
		background.GetComponent<Image>().sprite=backgrounds[(GameManager.Instance.CurrentLevel-1)/20];

		text.GetComponent<Text>().text=StaticStrings.loadingText;

		// Saved so later menus can reuse the same background.
		GameManager.Instance.menusBackSprite = background.GetComponent<Image>().sprite;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
