/*
 * Builds the Menu and GameScene object trees in code and drives them as a host would. Register
 * puts the two builders into SceneManager.scenes, so each runs when a requested load is processed
 * at the end of an engine frame. Every object is made through Make, which also records it by name
 * for the SetActive form of Click. Art gives each image a new Sprite that carries only a name,
 * which is what Print reports and the tests compare. Run advances frames, Click calls a method by
 * reflection on a live object, and Print writes one line per live object that shows something.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes as their scene files would hold them, with blank named sprites for the art, and the
/// host's clicks, frames and screen.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Keyed by object name and never cleared, so a later Make with the same name replaces the
	/// entry: a shared name such as "Text" maps to the last label made.
	/// </summary>
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	/// <summary>
	/// Must run before the first scene load is processed, since LoadPending looks the name up in
	/// this dictionary and an unknown key throws; calling it again only replaces the two entries.
	/// </summary>
	public static void Register()
	{
		SceneManager.scenes["Menu"] = Menu;
		SceneManager.scenes["GameScene"] = Game;
	}

	static void Menu()
	{
		// AddComponent calls Awake at once on objects in the scene, so an Awake sees the fields
		// assigned below still unset; Start runs on a later frame, after this method has filled
		// them.
		var controller = Make("MenuController");
		controller.AddComponent<AudioSource>().Play();
		var start = controller.AddComponent<StartGame>();
		start.LoadingGUI = Show("LoadingGUI", null, "loading");
		start.LoadingGUI.SetActive(false);
		start.MenuGUI = Show("MenuGUI", null, "menu_background");
		start.SoundButton = Show("SoundButton", start.MenuGUI, "sound_on");
		start.soundSprites = new[] { start.SoundButton.GetComponent<Image>().sprite, Art("sound_off") };
		start.LevelSelectGUI = Show("LevelSelectGUI", null, "level_select_background");
		start.ButtonsGUI = Make("ButtonsGUI", start.LevelSelectGUI);
		start.DialogGUI = Make("DialogGUI");
		var rate = Show("RateDialog", start.DialogGUI, "rate_dialog").AddComponent<RateGUIController>();
		rate.gui = start.DialogGUI;
		rate.text = Label("Text", rate.gameObject);
		rate.okButton = Label("OkButton", rate.gameObject);
		rate.laterButton = Label("LaterButton", rate.gameObject);
		rate.neverButton = Label("NeverButton", rate.gameObject);
		start.CookiesGUI = Make("CookiesGUI");
		Show("CookiesDialog", start.CookiesGUI, "cookies_dialog").AddComponent<SettingsGUIController>().gui = start.CookiesGUI;

		// A prefab stays out of the scene: its scripts get no Awake, Start or Update and
		// FindObjectsOfType skips it. Instantiate later copies it and points the LevelButton's
		// fields at the copied children.
		var tile = Engine.Prefab("LevelButton");
		tile.AddComponent<Image>().sprite = Art("level_button");
		var button = tile.AddComponent<LevelButton>();
		button.textObject = Label("Text", tile);
		button.castleImage = Show("Castle", tile, "castle");
		button.castleImage.SetActive(false);
		button.stars = Show("Stars", tile, null);
		button.lockedSprite = Art("locked");
		// Arts numbers from 1, so the three sprites are stars1, stars2 and stars3 at indexes 0 to
		// 2.
		button.starsSprites = Arts("stars", 3);
		start.buttonPrefab = tile;

		var page = Engine.Prefab("LevelPage");
		var view = page.AddComponent<LevelSelectWorldView>();
		view.buttonPrefab = tile;
		view.backgroundSprites = Arts("world", 4);
		view.BackgroundObject = Show("Background", page, null);
		view.prevButton = Show("PrevButton", page, "arrow_left");
		view.nextButton = Show("NextButton", page, "arrow_right");
		view.LevelPosition = new List<RectTransform>();
		start.levelSelectWorldView = page;

		var toast = Engine.Prefab("Toast");
		toast.AddComponent<Image>().sprite = Art("toast");
		toast.AddComponent<ToastController>().text = Label("Text", toast);

		var characters = Show("CharacterGUI", null, "character_background").AddComponent<CharacterGUIController>();
		characters.toastPrefab = toast;
		characters.Coins = Label("Coins", characters.gameObject);
		characters.selectBtnSprite = Art("select_button");
		// Character i gets button "Character" + i and label "Price" + i showing prices[i], so both
		// arrays are indexed by character number, with seven entries each.
		string[] prices = { "FREE", "FREE", "500", "1000", "1500", "1000", "1000" };
		characters.charactersBtn = prices.Select((price, i) => Show("Character" + i, characters.gameObject, "buy_button")).ToArray();
		characters.charactersPricesText = prices.Select((price, i) => Label("Price" + i, characters.gameObject, price)).ToArray();

		var effect = Show("MenuEffect", start.MenuGUI, "menu_effect");
		effect.AddComponent<Animator>();
		effect.AddComponent<MenuEffect>();
		var sounds = Make("SoundsManager");
		sounds.AddComponent<SoundsManager>().ButtonClick = sounds.AddComponent<AudioSource>();
	}

	// Of the game scene, this code holds only the loading screen.
	static void Game()
	{
		var loading = Make("LoadingCanvas").AddComponent<LoadingCanvas>();
		loading.background = Show("Background", loading.gameObject, null);
		loading.text = Label("Text", loading.gameObject);
		loading.backgrounds = Arts("world", 4);
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		return named[name] = g;
	}

	static GameObject Show(string name, GameObject parent, string sprite)
	{
		var g = Make(name, parent);
		g.AddComponent<Image>().sprite = sprite == null ? null : Art(sprite);
		return g;
	}

	static GameObject Label(string name, GameObject parent, string text = null)
	{
		var g = Make(name, parent);
		g.AddComponent<Text>().text = text;
		return g;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static Sprite[] Arts(string name, int count) => Enumerable.Range(1, count).Select(i => Art(name + i)).ToArray();

	/// <summary>
	/// Frames of 1/60 s for 1.5 s: longer than a slide (0.4 s) and the menu effect's delay (under 1 s).
	/// </summary>
	public static void Run()
	{
		for (int i = 0; i < 90; i++)
			Engine.Frame(1 / 60f);
	}

	/// <summary>
	/// "Type.Method" or "Type[i].Method" calls a handler on the i-th active instance, or a static
	/// one; ":value" passes its one argument. "Name.SetActive" shows a scene object.
	/// </summary>
	public static void Click(string click)
	{
		Console.WriteLine("click: " + click);
		// Group 1 is the type or object name, 2 the optional index, 3 the method and 4 the
		// optional argument of word characters. For example, "LevelButton[3].LoadLevel" gives
		// target LevelButton, index 3, method LoadLevel and no argument. A string that does not
		// match leaves every group empty, and the type lookup below then throws.
		var m = Regex.Match(click, @"^(\w+)(?:\[(\d+)\])?\.(\w+)(?::(\w+))?$");
		string target = m.Groups[1].Value, name = m.Groups[3].Value;
		var arg = m.Groups[4];
		if (name == "SetActive")
		{
			named[target].SetActive(true);
			return;
		}
		// Types are sought in the assembly that holds StartGame; First throws
		// InvalidOperationException when no type has the name.
		var type = typeof(StartGame).Assembly.GetTypes().First(t => t.Name == target);
		var method = type.GetMethods().First(x => x.Name == name && x.GetParameters().Length == (arg.Success ? 1 : 0));
		var index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
		// Instances come from live active objects in creation order, so index 0 is the oldest, and
		// an index past the end throws. Convert.ChangeType turns the argument text into the
		// parameter's type, such as "2" into an int.
		method.Invoke(method.IsStatic ? null : Object.FindObjectsOfType(type)[index],
			arg.Success ? new[] { Convert.ChangeType(arg.Value, method.GetParameters()[0].ParameterType) } : null);
	}

	/// <summary>One line for each active object that shows something.</summary>
	public static void Print()
	{
		// Only live active objects are returned, so hidden ones print nothing.
		foreach (var g in Object.FindObjectsOfType<GameObject>())
		{
			var shown = new List<string>();
			var text = g.GetComponent<Text>();
			if (text != null && !string.IsNullOrEmpty(text.text))
				shown.Add("\"" + text.text + "\"");
			var image = g.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null)
				shown.Add("sprite " + image.sprite.name);
			var rect = g.GetComponent<RectTransform>();
			if (rect.localPosition.x != 0 || rect.localPosition.y != 0)
				shown.Add("at " + (Vector2)rect.localPosition);
			if (rect.offsetMin.x != 0 || rect.offsetMax.x != 0)
				shown.Add("offsets " + rect.offsetMin + " " + rect.offsetMax);
			if (g.GetComponent<AudioSource>()?.isPlaying == true)
				shown.Add("sound playing");
			var animator = g.GetComponent<Animator>();
			if (animator?.state != null)
				shown.Add("animation " + animator.state + " at speed " + animator.speed.ToString("0.00"));
			if (shown.Count > 0)
				Console.WriteLine(Path(g.transform) + ": " + string.Join(", ", shown));
		}
	}

	/// <summary>
	/// Builds the path from the root down, such as MenuGUI/SoundButton.
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}
