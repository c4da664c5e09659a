/*
 * Runs the character shop screen. Start loads the saved coin balance and each character's bought
 * flag from PlayerPrefs, restyles the buttons of bought characters, and hides the button of the
 * selected one. The handlers for ids 0 and 1 only select. The handlers for ids 2 to 6 check the
 * "player"+id flag: they buy through setAvailable when coins suffice, or select when the character
 * is already bought. A purchase deducts the price, and updateCoinsTexts then saves the balance and
 * refreshes every coin label registered on GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class CharacterGUIController : MonoBehaviour
{
	public GameObject toastPrefab;
	public GameObject Coins;
	/// <summary>
	/// Indexed by character id, in the same order as charactersPricesText; both arrays need an
	/// entry for every id the handlers use.
	/// </summary>
	public GameObject[] charactersBtn;
	public GameObject[] charactersPricesText;

	public Sprite selectBtnSprite;

	/// <summary>
	/// Id of the chosen character, also saved under playerSelected; this character's button is the
	/// hidden one.
	/// </summary>
	int characterSelectedId;
	
	// Use this for initialization
	void Start ()
	{
		GameManager.Instance.coins = PlayerPrefs.GetInt(StaticStrings.PrefsCoins);

		// Registered on GameManager so updateCoinsTexts can refresh this label after a purchase.
		GameManager.Instance.characterCoinsObject = Coins;
		if (GameManager.Instance.characterCoinsObject != null) {
			GameManager.Instance.characterCoinsObject.GetComponent<Text> ().text = StaticStrings.coinsText + " " + GameManager.Instance.coins;
		}
		characterSelectedId = PlayerPrefs.GetInt (StaticStrings.playerSelected, 0);

		for (int i = 0; i < charactersBtn.Length; i++) {
			// The flag is 1 once bought, and a key that was never written reads as the default 0.
			int available = PlayerPrefs.GetInt ("player" + i, 0);
			if (available != 0) {
				charactersBtn [i].GetComponent<Image> ().sprite = selectBtnSprite;
				charactersPricesText [i].GetComponent<Text> ().text = "AVAILABLE";
			}
		}
		// Runs after the loop so SELECTED overwrites AVAILABLE. Deactivating the button stops the
		// current choice from being pressed again. With no saved choice the id is 0.
		charactersBtn [characterSelectedId].SetActive (false);
		charactersPricesText [characterSelectedId].GetComponent<Text> ().text = "SELECTED";


	}

	/// <summary>
	/// Ids 0 and 1 are selected without any ownership or price check.
	/// </summary>
	public void selectPlumber() {
		setActivePlayer (0);
	}

	public void selectBluer() {
		setActivePlayer (1);
	}

	/// <summary>
	/// Buying does not select. For example, with the flag at 0, 500 coins and a price of 300,
	/// setAvailable leaves 200 coins; a second tap then finds the flag at 1 and selects.
	/// </summary>
	public void selectBatGirl() {
		int available = PlayerPrefs.GetInt ("player2", 0);
		if (available == 0) {			
			if (GameManager.Instance.coins >= StaticStrings.BatgirlPrice) {
				setAvailable (2, StaticStrings.BatgirlPrice);
			} else {
				GameObject toast = (GameObject)Instantiate(toastPrefab);
				toast.GetComponent<ToastController>().SetText(StaticStrings.purchaseFailedText);
			}
		} else {
			setActivePlayer (2);
		}
	}

	public void selectSpiderMan() {
		int available = PlayerPrefs.GetInt ("player3", 0);
		if (available == 0) {			
			if (GameManager.Instance.coins >= StaticStrings.SpidermanPrice) {
				setAvailable (3, StaticStrings.SpidermanPrice);
			} else {
				GameObject toast = (GameObject)Instantiate (toastPrefab);
				toast.GetComponent<ToastController> ().SetText (StaticStrings.purchaseFailedText);
			}
		} else {
			setActivePlayer (3);
		}
	}

	public void selectPeguin() {
		int available = PlayerPrefs.GetInt ("player4", 0);
		if (available == 0) {			
			if (GameManager.Instance.coins >= StaticStrings.PeguinPrice) {
				setAvailable (4, StaticStrings.PeguinPrice);
			} else {
				GameObject toast = (GameObject)Instantiate (toastPrefab);
				toast.GetComponent<ToastController> ().SetText (StaticStrings.purchaseFailedText);
			}
		} else {
			setActivePlayer (4);
		}
	}

	public void selectHappyGirl() {
		int available = PlayerPrefs.GetInt ("player5", 0);
		if (available == 0) {			
			if (GameManager.Instance.coins >= StaticStrings.HappyGirlPrice) {
				setAvailable (5, StaticStrings.HappyGirlPrice);
			} else {
				GameObject toast = (GameObject)Instantiate (toastPrefab);
				toast.GetComponent<ToastController> ().SetText (StaticStrings.purchaseFailedText);
			}
		} else {
			setActivePlayer (5);
		}
	}

	public void selectPanda() {
		int available = PlayerPrefs.GetInt ("player6", 0);
		if (available == 0) {			
			if (GameManager.Instance.coins >= StaticStrings.PandaPrice) {
				setAvailable (6, StaticStrings.PandaPrice);
			} else {
				GameObject toast = (GameObject)Instantiate (toastPrefab);
				toast.GetComponent<ToastController> ().SetText (StaticStrings.purchaseFailedText);
			}
		} else {
			setActivePlayer (6);
		}
	}

	/// <summary>
	/// Does not check the balance itself, so callers must compare coins with the price first; it
	/// marks the character as owned without selecting it.
	/// </summary>
	public void setAvailable(int id, int price) {
		PlayerPrefs.SetInt("player"+id,1);
		charactersBtn[id].GetComponent<Image>().sprite = selectBtnSprite;

		charactersPricesText[id].GetComponent<Text>().text = "AVAILABLE";

		GameObject toast = (GameObject)Instantiate(toastPrefab);
		toast.GetComponent<ToastController>().SetText(StaticStrings.purchaseCompleteText);

		// The balance is only changed in memory here; updateCoinsTexts writes it to PlayerPrefs.
		GameManager.Instance.coins -= price;
		updateCoinsTexts();
	}

	/// <summary>
	/// Does nothing when the id is already selected. Otherwise it shows and relabels the old
	/// button, saves the new id, then hides and labels the new one.
	/// </summary>
	public void setActivePlayer(int id) {
		if (characterSelectedId != id) {
			charactersBtn[characterSelectedId].SetActive(true);
			charactersPricesText[characterSelectedId].GetComponent<Text>().text = "AVAILABLE";
			characterSelectedId = id;
			PlayerPrefs.SetInt(StaticStrings.playerSelected, id);

			charactersBtn[characterSelectedId].SetActive(false);
			charactersPricesText[characterSelectedId].GetComponent<Text>().text = "SELECTED";
		}
	}

	/// <summary>
	/// Saves the balance first, then updates whichever of the three labels are registered and skips
	/// null ones. The game label shows the bare number, and the store and character labels add
	/// coinsText in front.
	/// </summary>
	void updateCoinsTexts() {
		PlayerPrefs.SetInt(StaticStrings.PrefsCoins, GameManager.Instance.coins);
		if (GameManager.Instance.gameCoinsObject != null) {			
			GameManager.Instance.gameCoinsObject.GetComponent<Text>().text = GameManager.Instance.coins.ToString();
		}
		if (GameManager.Instance.storeCoinsObject != null) {
			GameManager.Instance.storeCoinsObject.GetComponent<Text>().text = StaticStrings.coinsText + " " + GameManager.Instance.coins;
		}
		if (GameManager.Instance.characterCoinsObject != null) {
			GameManager.Instance.characterCoinsObject.GetComponent<Text>().text = StaticStrings.coinsText + " " + GameManager.Instance.coins;
		}
	}

}
