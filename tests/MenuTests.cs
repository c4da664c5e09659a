/*
 * These xUnit tests build the menu scene through Scenes and drive it frame by frame on the
 * in-process engine. The constructor clears the scene and prefs, redirects Console into a
 * StringWriter and requests the Menu scene, which is built at the end of a zero-length frame with
 * its scripts not yet started. A test then sets prefs and calls Open, whose frame runs every Start
 * and a first Update. Assertions read component fields, sprite names, PlayerPrefs and captured
 * console lines. Tests that change StaticStrings values restore them in finally blocks, because
 * that state is static and outlives the test.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api.Mediation.IronSource;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and the example's menu scene, loaded on the first frame.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Console.SetOut gets a new writer for each test, so output holds only this test's lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public MenuTests()
	{
		// Only live active objects are found, so inactive objects and prefabs survive this loop;
		// Load's scene change then destroys every remaining root not marked kept. Time.time and
		// queued Invoke calls are not reset, but Call skips a queued call whose script was
		// destroyed.
		foreach (var g in Object.FindObjectsOfType<GameObject>())
			Object.Destroy(g);
		PlayerPrefs.DeleteAll();
		AudioListener.volume = 1;
		System.Console.SetOut(output);
		Scenes.Register();
		Load("Menu");
	}

	/// <summary>The scene is built at the end of this frame; its scripts start on the next.</summary>
	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// Time does not advance. The scripts to start are collected before the scene is built at
		// the end of the frame, so the new scene's scripts start only on the next frame.
		Engine.Frame(0);
	}

	/// <summary>
	/// The index counts instances in creation order among live active objects; too large an index
	/// throws.
	/// </summary>
	static T Find<T>(int index = 0) where T : Object => Object.FindObjectsOfType<T>()[index];

	static void Frames(float seconds)
	{
		// Runs 0.05 s frames until the summed time reaches seconds, for example about 22 frames
		// for 1.1 s.
		for (float t = 0; t < seconds; t += 0.05f)
			Engine.Frame(0.05f);
	}

	static void Open(params (string key, int value)[] prefs)
	{
		foreach (var pref in prefs)
			PlayerPrefs.SetInt(pref.key, pref.value);
		// Prefs set here are in place before the built scene's Start methods run in this frame.
		Engine.Frame(0.05f);
	}

	static string Text(GameObject g) => g.GetComponent<Text>().text;

	static string Sprite(GameObject g) => g.GetComponent<Image>().sprite?.name;

	/// <summary>
	/// The tests read its x offsets as the scroll position: 800 units a page at scale 1, going
	/// negative toward later pages.
	/// </summary>
	static RectTransform Buttons => Find<StartGame>().ButtonsGUI.GetComponent<RectTransform>();

	[Fact]
	public void MainMenuOpensOnFirstVisit()
	{
		// Set to 0 so that the assertion below shows the menu putting the time scale back to 1.
		Time.timeScale = 0;
		Find<CharacterGUIController>().gameObject.SetActive(false);
		Open(("COINS", 120), ("SOUND_ENABLED", 1), ("MAX_UNLOCKED_LVL", 45));
		var start = Find<StartGame>();
		Assert.Equal(1, Time.timeScale);
		Assert.False(start.DialogGUI.activeSelf);
		Assert.Equal("sound_off", Sprite(start.SoundButton));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(start.MenuGUI.activeSelf);
		Assert.False(start.LevelSelectGUI.activeSelf);
		Assert.Equal(120, GameManager.Instance.coins);
		Assert.False(start.CookiesGUI.activeSelf);
		// With 20 levels a page, level 45 lies on page index 2, so the buttons sit at 2 × -800 =
		// -1600.
		Assert.Equal((-1600f, -1600f), (Buttons.offsetMin.x, Buttons.offsetMax.x));
		start.ShowLevelSelectGUI();
		Assert.Equal(4, Object.FindObjectsOfType<LevelSelectWorldView>().Length);
	}

	[Fact]
	public void ReturnFromGameSceneShowsLevelSelectAndPageScrollIsScaled()
	{
		Open();
		Load("Menu");
		// Set after the scene is built but before its Start, so the scroll uses half scale: level
		// 39 is on page index 1, giving -800 × 0.5 = -400.
		Buttons.localScale = new Vector3(0.5f, 0.5f, 1);
		Open(("MAX_UNLOCKED_LVL", 39));
		Assert.True(Find<StartGame>().LevelSelectGUI.activeSelf);
		Assert.Equal(-400, Buttons.offsetMin.x);
		Load("Menu");
		// The rebuilt scene is back at scale 1, and level 80 is on page index 3, giving -2400.
		Open(("MAX_UNLOCKED_LVL", 80));
		Assert.Equal(-2400, Buttons.offsetMin.x);
	}

	[Fact]
	public void CookiesDialogIsShownOnceOnly()
	{
		StaticStrings.showCookiesDialog = true;
		try
		{
			Open();
			Assert.True(Find<StartGame>().CookiesGUI.activeSelf);
			// PlayerPrefs is static and survives the scene load, so the second visit sees
			// COOKIES_DISPLAYED and keeps the dialog hidden.
			Assert.Equal(1, PlayerPrefs.GetInt("COOKIES_DISPLAYED"));
			Load("Menu");
			Open();
			Assert.False(Find<StartGame>().CookiesGUI.activeSelf);
		}
		finally
		{
			StaticStrings.showCookiesDialog = false;
		}
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		Open();
		var start = Find<StartGame>();
		start.MuteSounds();
		// As these asserts show, SOUND_ENABLED holds 1 while muted and 0 while sound plays.
		Assert.Equal((0f, "sound_off", 1), (AudioListener.volume, Sprite(start.SoundButton), PlayerPrefs.GetInt("SOUND_ENABLED")));
		start.MuteSounds();
		Assert.Equal((1f, "sound_on", 0), (AudioListener.volume, Sprite(start.SoundButton), PlayerPrefs.GetInt("SOUND_ENABLED")));
	}

	[Fact]
	public void LevelSelectOpensAndCloses()
	{
		Open();
		var start = Find<StartGame>();
		start.ShowLevelSelectGUI();
		Assert.True(start.LevelSelectGUI.activeSelf);
		start.ShowMainMenuGUI();
		Assert.False(start.LevelSelectGUI.activeSelf);
	}

	[Fact]
	public void RateAndMoreGamesOpenStoreLinks()
	{
		Open();
		Find<StartGame>().RateButton();
		Find<StartGame>().MoreGameButton();
		Assert.Contains("open URL: market://details?id=" + Application.identifier, output.ToString());
		Assert.Contains("open URL: market://play.google.com/store/apps/developer?id=", output.ToString());
	}

	[Fact]
	public void LevelPagesGetBackgroundPositionTilesAndArrows()
	{
		Open();
		Find<StartGame>().ShowLevelSelectGUI();
		var pages = Object.FindObjectsOfType<LevelSelectWorldView>();
		Assert.Equal(new[] { "world1", "world2", "world3", "world4" }, pages.Select(p => Sprite(p.BackgroundObject)));
		Assert.Equal(800, pages[1].transform.localPosition.x);
		var tiles = Object.FindObjectsOfType<LevelButton>();
		// Tiles 20 to 39 belong to the second page. Positions are local to their page, so tile 39,
		// the last tile of page 1, mirrors tile 0, the first tile of page 0.
		Assert.Equal(20, tiles.Count(t => t.transform.parent == pages[1].transform));
		Assert.Equal((false, true), (pages[0].prevButton.activeSelf, pages[0].nextButton.activeSelf));
		Assert.Equal((true, true), (pages[1].prevButton.activeSelf, pages[1].nextButton.activeSelf));
		Assert.Equal((true, false), (pages[3].prevButton.activeSelf, pages[3].nextButton.activeSelf));
		Assert.Equal(new Vector2(-170, 127.5f), (Vector2)tiles[0].transform.localPosition);
		Assert.Equal(new Vector2(170, -127.5f), (Vector2)tiles[39].transform.localPosition);
	}

	[Fact]
	public void LastBackgroundIsReusedAndAnchorsPlaceTiles()
	{
		StaticStrings.LevelsCount = 90;
		try
		{
			var anchor = new GameObject("Anchor").GetComponent<RectTransform>();
			anchor.localPosition = new Vector3(5, 7, 0);
			// The anchor goes into the prefab's list before Open. Instantiate gives each page a
			// new list that holds the same anchor, since the anchor is not part of the copied
			// tree. With a single anchor, the first tile takes its position of (5, 7).
			Find<StartGame>().levelSelectWorldView.GetComponent<LevelSelectWorldView>().LevelPosition.Add(anchor);
			Open();
			Find<StartGame>().ShowLevelSelectGUI();
			var pages = Object.FindObjectsOfType<LevelSelectWorldView>();
			Assert.Equal(5, pages.Length);
			Assert.Equal("world4", Sprite(pages[4].BackgroundObject));
			Assert.False(pages[4].nextButton.activeSelf);
			// 90 levels give four full pages of 20 and a fifth page of 10, which reuses world4.
			Assert.Equal(10, Object.FindObjectsOfType<LevelButton>().Length - 80);
			Assert.Equal(new Vector2(5, 7), (Vector2)Find<LevelButton>().transform.localPosition);
		}
		finally
		{
			StaticStrings.LevelsCount = 80;
		}
	}

	[Fact]
	public void LevelTilesShowLockNumberCastleAndStars()
	{
		// A tile's index is its level minus one. Tile 11 is level 12 with two stars, tile 9 is
		// level 10 shown with a castle and no number, and tile 12 is level 13, still locked. Level
		// 1 is unlocked with no pref.
		Open(("UNLOCKED_LEVELS12", 1), ("STARS12", 2), ("UNLOCKED_LEVELS10", 1));
		Find<StartGame>().ShowLevelSelectGUI();
		var tiles = Object.FindObjectsOfType<LevelButton>();
		Assert.Equal(("1", false), (Text(tiles[0].textObject), tiles[0].stars.activeSelf));
		Assert.Equal(("12", "stars2"), (Text(tiles[11].textObject), Sprite(tiles[11].stars)));
		Assert.Equal((false, true, false), (tiles[9].textObject.activeSelf, tiles[9].castleImage.activeSelf, tiles[9].stars.activeSelf));
		Assert.Equal(("locked", false, false, null), (Sprite(tiles[12].gameObject), tiles[12].textObject.activeSelf, tiles[12].stars.activeSelf, Text(tiles[12].textObject)));
	}

	[Fact]
	public void UnlockAllLevelsUnlocksEveryTile()
	{
		StaticStrings.UnlockAllLevels = true;
		try
		{
			Open();
			Find<StartGame>().ShowLevelSelectGUI();
			var tile = Find<LevelButton>(12);
			Assert.Equal(("level_button", "13"), (Sprite(tile.gameObject), Text(tile.textObject)));
		}
		finally
		{
			StaticStrings.UnlockAllLevels = false;
		}
	}

	[Fact]
	public void PagesSlideAndASecondSlideWaitsForTheFirst()
	{
		Open();
		Find<StartGame>().ShowLevelSelectGUI();
		var page = Find<LevelSelectWorldView>();
		// A slide lasts 0.4 s, so after 0.2 s the buttons are between pages. The second NextWorld
		// arrives while the first slide runs and has no effect, so after 0.5 s the buttons rest
		// one page over, at -800.
		page.NextWorld();
		Frames(0.2f);
		Assert.InRange(Buttons.offsetMin.x, -799, -1);
		page.NextWorld();
		Frames(0.5f);
		Assert.Equal((-800f, -800f), (Buttons.offsetMin.x, Buttons.offsetMax.x));
		page.PrevWorld();
		Frames(0.5f);
		Assert.Equal((0f, 0f), (Buttons.offsetMin.x, Buttons.offsetMax.x));
	}

	[Fact]
	public void UnlockedTileStartsItsLevel()
	{
		Open();
		var music = Find<StartGame>().GetComponent<AudioSource>();
		Find<StartGame>().ShowLevelSelectGUI();
		Find<LevelButton>().LoadLevel();
		Assert.False(music.isPlaying);
		Assert.True(GameManager.Instance.loadingGUIMenu.activeSelf);
		Assert.Equal(1, GameManager.Instance.CurrentLevel);
		// This frame processes the LoadScene request that LoadLevel made.
		Engine.Frame(0);
		Assert.Contains("scene loaded: GameScene", output.ToString());
	}

	[Fact]
	public void LockedTileStartsNothing()
	{
		Open();
		Find<StartGame>().ShowLevelSelectGUI();
		Find<LevelButton>(1).LoadLevel();
		Engine.Frame(0);
		Assert.True(Find<StartGame>().GetComponent<AudioSource>().isPlaying);
		Assert.False(GameManager.Instance.loadingGUIMenu.activeSelf);
		Assert.Equal(0, GameManager.Instance.CurrentLevel);
	}

	[Fact]
	public void LoadingScreenShowsTheLevelsWorld()
	{
		Open(("UNLOCKED_LEVELS25", 1));
		Find<StartGame>().ShowLevelSelectGUI();
		Find<LevelButton>(24).LoadLevel();
		// The first frame builds GameScene at its end, and the second runs the LoadingCanvas's
		// Start. Level 25 is on page index 1, so the second world's background is used.
		Engine.Frame(0);
		Engine.Frame(0);
		var loading = Find<LoadingCanvas>();
		Assert.Equal(("world2", "Loading..."), (Sprite(loading.background), Text(loading.text)));
		Assert.Same(loading.backgrounds[1], GameManager.Instance.menusBackSprite);
	}

	[Fact]
	public void CharacterScreenShowsCoinsOwnedAndSelected()
	{
		// Character 2 is selected, so its button is hidden; character 3 is owned and shows the
		// select sprite; character 0 keeps its buy sprite and FREE text.
		Open(("COINS", 700), ("player3", 1), ("player2", 1), ("PlayerSelected", 2));
		var screen = Find<CharacterGUIController>();
		Assert.Equal("Coins: 700", Text(screen.Coins));
		Assert.Equal(("select_button", "AVAILABLE"), (Sprite(screen.charactersBtn[3]), Text(screen.charactersPricesText[3])));
		Assert.Equal((false, "SELECTED"), (screen.charactersBtn[2].activeSelf, Text(screen.charactersPricesText[2])));
		Assert.Equal((true, "buy_button", "FREE"), (screen.charactersBtn[0].activeSelf, Sprite(screen.charactersBtn[0]), Text(screen.charactersPricesText[0])));
	}

	[Fact]
	public void ChoosingACharacterMovesTheSelection()
	{
		Open(("player2", 1), ("player3", 1), ("player4", 1), ("player5", 1), ("player6", 1));
		var screen = Find<CharacterGUIController>();
		screen.selectPlumber();
		Assert.Equal(-1, PlayerPrefs.GetInt("PlayerSelected", -1));
		screen.selectBluer();
		Assert.Equal((true, "AVAILABLE"), (screen.charactersBtn[0].activeSelf, Text(screen.charactersPricesText[0])));
		Assert.Equal((false, "SELECTED", 1), (screen.charactersBtn[1].activeSelf, Text(screen.charactersPricesText[1]), PlayerPrefs.GetInt("PlayerSelected")));
		var paid = new System.Action[] { screen.selectBatGirl, screen.selectSpiderMan, screen.selectPeguin, screen.selectHappyGirl, screen.selectPanda };
		for (int id = 2; id <= 6; id++)
		{
			paid[id - 2]();
			// Each new choice hides its own button and shows again the button of the character
			// chosen before it.
			Assert.Equal((true, false, id), (screen.charactersBtn[id - 1].activeSelf, screen.charactersBtn[id].activeSelf, PlayerPrefs.GetInt("PlayerSelected")));
		}
	}

	[Fact]
	public void BuyingACharacterWithEnoughCoins()
	{
		Open(("COINS", 600));
		// These are root objects with a Text, assigned as the GameManager's coin labels so that
		// the purchase can update them.
		var game = Label("GameCoins");
		var store = Label("StoreCoins");
		GameManager.Instance.gameCoinsObject = game;
		GameManager.Instance.storeCoinsObject = store;
		var screen = Find<CharacterGUIController>();
		screen.selectBatGirl();
		// 600 coins less the price of 500 leave 100. After the purchase, character 2's button
		// shows and character 0's stays hidden.
		Assert.Equal((1, 100), (PlayerPrefs.GetInt("player2"), PlayerPrefs.GetInt("COINS")));
		Assert.Equal(("select_button", "AVAILABLE"), (Sprite(screen.charactersBtn[2]), Text(screen.charactersPricesText[2])));
		Assert.Equal(("100", "Coins: 100", "Coins: 100"), (Text(game), Text(store), Text(screen.Coins)));
		Assert.Equal("Purchase complete!", Text(Find<ToastController>().text));
		Assert.Equal((false, true), (screen.charactersBtn[0].activeSelf, screen.charactersBtn[2].activeSelf));
	}

	static GameObject Label(string name)
	{
		var g = new GameObject(name);
		g.AddComponent<Text>();
		return g;
	}

	[Fact]
	public void BuyingWithoutEnoughCoinsOnlyShowsTheToast()
	{
		Open(("COINS", 499));
		var screen = Find<CharacterGUIController>();
		screen.selectBatGirl();
		screen.selectSpiderMan();
		screen.selectPeguin();
		screen.selectHappyGirl();
		screen.selectPanda();
		// 499 is below the cheapest price of 500, so each of the five attempts only adds a toast
		// and no coins are spent.
		Assert.All(Object.FindObjectsOfType<ToastController>(), t => Assert.Equal("Not enought coins!", Text(t.text)));
		Assert.Equal(5, Object.FindObjectsOfType<ToastController>().Length);
		Assert.Equal((0, 0, 499), (PlayerPrefs.GetInt("player2"), PlayerPrefs.GetInt("player6"), PlayerPrefs.GetInt("COINS")));
		Assert.Equal(("1000", "buy_button"), (Text(screen.charactersPricesText[3]), Sprite(screen.charactersBtn[3])));
	}

	[Fact]
	public void ToastShowsTextAndDestroysItsObject()
	{
		Open();
		Find<CharacterGUIController>().selectPanda();
		var toast = Find<ToastController>();
		toast.SetText("hello");
		Assert.Equal("hello", Text(toast.text));
		toast.Destroy();
		Assert.True(toast.gameObject == null);
		Assert.Empty(Object.FindObjectsOfType<ToastController>());
	}

	[Fact]
	public void RateDialogButtons()
	{
		Open();
		var dialog = Find<StartGame>().DialogGUI;
		dialog.SetActive(true);
		// The dialog was inactive when Open ran, so its script starts only on this frame.
		Engine.Frame(0);
		var rate = Find<RateGUIController>();
		Assert.Equal(StaticStrings.RateDialogText, Text(rate.text));
		Assert.Equal(("OK", "Later", "Never"), (Text(rate.okButton), Text(rate.laterButton), Text(rate.neverButton)));
		rate.LaterShow();
		// Later closes the dialog without setting RATE_WAS_DONE, while Never and OpenStore set it
		// to 1.
		Assert.Equal((false, 0), (dialog.activeSelf, PlayerPrefs.GetInt("RATE_WAS_DONE")));
		dialog.SetActive(true);
		rate.NeverShow();
		Assert.Equal((false, 1), (dialog.activeSelf, PlayerPrefs.GetInt("RATE_WAS_DONE")));
		PlayerPrefs.SetInt("RATE_WAS_DONE", 0);
		dialog.SetActive(true);
		rate.OpenStore();
		Assert.Equal((false, 1), (dialog.activeSelf, PlayerPrefs.GetInt("RATE_WAS_DONE")));
		Assert.Contains("open URL: market://details?id=" + Application.identifier, output.ToString());
	}

	[Fact]
	public void CookiesDialogButtons()
	{
		Open();
		var dialog = Find<StartGame>().CookiesGUI;
		dialog.SetActive(true);
		Find<SettingsGUIController>().OpenBrowserAndReadMore();
		Assert.False(dialog.activeSelf);
		Assert.Contains("open URL: " + StaticStrings.cookiesPolicyUrl, output.ToString());
		dialog.SetActive(true);
		Find<SettingsGUIController>().CloseDialog();
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void MenuEffectStartsAfterADelay()
	{
		Open();
		var effect = Find<MenuEffect>();
		Assert.False(effect.GetComponent<Image>().enabled);
		// About 22 frames of 0.05 s, which is past the effect's delay of under 1 s.
		Frames(1.1f);
		var animator = effect.GetComponent<Animator>();
		Assert.True(effect.GetComponent<Image>().enabled);
		Assert.Equal("Menu_Effect", animator.state);
		Assert.InRange(animator.speed, 0.1f, 0.3f);
	}

	[Fact]
	public void ButtonClickPlaysItsSound()
	{
		Open();
		Find<SoundsManager>().PlayButtonClick();
		Assert.True(Find<SoundsManager>().ButtonClick.isPlaying);
	}

	[Fact]
	public void SingletonKeepsTheFirstInstanceAcrossScenes()
	{
		var first = new GameObject("first").AddComponent<GameManager>();
		var second = new GameObject("second").AddComponent<GameManager>();
		// AddComponent wakes the script at once, and the second GameManager's object is destroyed
		// during that call.
		Assert.True(second.gameObject == null);
		Assert.Same(first, GameManager.Instance);
		Open();
		Load("Menu");
		Open();
		Assert.Same(first, GameManager.Instance);
		// The first instance was kept through two scene loads, and firstStart is false after the
		// first menu visit.
		Assert.False(first.firstStart);
	}

	[Fact]
	public void SingletonIsCreatedWhenThereIsNone()
	{
		var made = GameManager.Instance;
		Assert.Equal("GameManager", made.gameObject.name);
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		Assert.Same(made, GameManager.Instance);
	}

	[Fact]
	public void ConsentReachesTheMediationClients()
	{
		IronSource.SetConsent(true);
		UnityAds.SetGDPRConsentMetaData(false);
		Assert.Contains("IronSource consent: True", output.ToString());
		Assert.Contains("UnityAds GDPR consent: False", output.ToString());
	}
}
