using UnityEngine;

/// <summary>
/// Game-wide state shared by the menus, kept across scene loads. The first menu visit is a first
/// start, and the first slide is allowed.
/// </summary>
public class GameManager : SingletonMono<GameManager>
{
	public int coins;
	public int CurrentLevel;
	public bool firstStart = true;
	public bool canSlideWorlds = true;

	public GameObject loadingGUIMenu;
	public GameObject gameCoinsObject;
	public GameObject storeCoinsObject;
	public GameObject characterCoinsObject;

	public Sprite menusBackSprite;
}
