// Does the host's part: KEY=VALUE arguments set PlayerPrefs ints, the others are clicks, run in
// order on the menu scene; the screen is printed at the end.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
foreach (var pref in args.Where(a => a.Contains('=')).Select(a => a.Split('=')))
	PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
SceneManager.LoadScene("Menu");
Scenes.Run();
foreach (var click in args.Where(a => !a.Contains('=')))
{
	Scenes.Click(click);
	Scenes.Run();
}
Scenes.Print();
