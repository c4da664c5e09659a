/// <summary>
/// Holds the game's tunable settings, prices, display texts and stored-preference key names as
/// public static fields. None is const or readonly, so any code may overwrite them at runtime, and
/// each reader sees the value current at the time it reads. The shown dialog controllers read the
/// rate dialog texts, PrefsRateWasDone and cookiesPolicyUrl from here.
/// </summary>
public class StaticStrings
{
    public static bool UnlockAllLevels = false;
    public static float UI_Alpha = 0.6f;
    public static int ProtectLoops = 16;
    public static bool EnableOnScreenControls = true;
    public static int TargetFrameRate = 60;

    public static int TimeForLevel = 400;
    public static int PlayHurryUpSoundWhenTime = 50;

    public static string RateButtonAppleID = "APPLE_APP_ID";

    public static bool EnableRateDialog = true;
    public static int ShowRateDialogEvery = 3;

    public static int LevelsCount = 80;

    public static bool ShowIAPItemsInStore = true;

    // prices
    public static int StorePriceCoinsRewardForWatchVideo = 15;
    /// <summary>
    /// Store prices are plain ints; nothing ties them to each other or to the coin amounts of the
    /// paid packs below.
    /// </summary>
    public static int StorePriceStrawberry = 200;
    public static int StorePriceLollipop = 300;
    public static int StorePriceShield = 250;
    public static int StorePriceShowHidden = 300;

    /// <summary>
    /// Coin amounts for the three paid packs; each coin product ID further down names the same
    /// number, so a change to one should be matched in the other.
    /// </summary>
    public static int StoreIAP1Coins = 1000;
    public static int StoreIAP2Coins = 5000;
    public static int StoreIAP3Coins = 10000;

    public static string StoreCoinsText = "Coins";
    public static string StorePriceRemoveAdsText = "RemoveAds";
    public static string StorePriceWatchVideo = "Watch Video";

    public static string StorePriceStrawberryText = "Power";
    public static string StorePriceLollipopText = "Bomb";
    public static string StorePriceShieldText = "Shield";
    public static string StorePriceShowHiddenText = "Show hidden blocks";

    public static string NoVideoAdText = "Sorry! There are no video at this moment";

    /// <summary>
    /// Product identifier strings; the three coin IDs follow the pattern coins_ plus the amount.
    /// </summary>
    public static string SKU_IAP_REMOVE_ADS = "remove_ads";
    public static string SKU_IAP_1000_COINS = "coins_1000";
    public static string SKU_IAP_5000_COINS = "coins_5000";
    public static string SKU_IAP_10000_COINS = "coins_10000";

    // cookies dialog
    public static bool showCookiesDialog = false;
    public static string cookiesDialogTitle = "Cookies";
    public static string cookiesDialogMessage = "We use device IDs to personalize content and ads to offer functionality and analyze social media movement. Such identifiers and other information from your device we provide to social, advertising and analytical partners.";
    /// <summary>
    /// Opened by SettingsGUIController.OpenBrowserAndReadMore just before it hides the cookies
    /// dialog.
    /// </summary>
    public static string cookiesPolicyUrl = "http://www.google.com/intl/pl/policies/privacy/partners/";
    public static string cookiesReadMoreButton = "Read more";
    public static string cookiesOkButton = "OK";

    // hud
    public static string getReadyText = "Get Ready!\nLevel";
    public static string loadingText = "Loading...";
    public static string pauseText = "PAUSED";
    public static string timeoutText = "TIMEOUT";
    public static string gameOverText = "YOU DIED !";
    public static string levelCompleteText = "LEVEL COMPLETE";
    public static string gameFinishedText = "GAME FINISHED";
    public static string scoreLevelCompleteText = "Score:";
    public static string highscoreText = "HIGHSCORE:";
    public static string newHighscoreText = "NEW HIGHSCORE!!!";
    public static string scoreText = "Score:";
    public static string timeText = "Time:";
    public static string coinsText = "Coins:";
    public static string purchaseCompleteText = "Purchase complete!";
    public static string purchaseFailedText = "Not enought coins!";
    public static string hurryUpText = "Hurry Up!!!";

    // Rate dialog
    public static string RateDialogText = "5 star ratings from you help us provide free updates :-)";
    /// <summary>
    /// RateGUIController.Start copies the rate dialog texts into its labels once, so changing them
    /// after that does not update a dialog already started.
    /// </summary>
    public static string RateDialogOkText = "OK";
    public static string RateDialogLaterText = "Later";
    public static string RateDialogNeverText = "Never";

    // prefs
    public static string PrefsCoins = "COINS";
    public static string PrefsPoints = "POINTS";
    public static string PrefsStars = "STARS";
    public static string PrefsUnlockedLevels = "UNLOCKED_LEVELS";
    public static string PrefsPlayerState = "PLAYER_STATE";
    public static string PrefsMaxUnlockedLvl = "MAX_UNLOCKED_LVL";
    public static string PrefsPlayerRemovedAds = "PLAYER_REMOVED_ADS";
    public static string PrefsPlayerSoundEnabled = "SOUND_ENABLED";
    public static string PrefsRateDialog = "RATE_DIALOG_SHOW_COUNT";
    /// <summary>
    /// RateGUIController stores 1 under this key from both OpenStore and NeverShow; renaming the
    /// key leaves any value saved under the old name unread by code using the new one.
    /// </summary>
    public static string PrefsRateWasDone = "RATE_WAS_DONE";
    public static string PrefsCookiesDialogDisplayed = "COOKIES_DISPLAYED";
    public static string playerSelected = "PlayerSelected";

    // Player prices
    public static int BatgirlPrice = 500;
    public static int SpidermanPrice = 1000;
    public static int PeguinPrice = 1500;
    public static int HappyGirlPrice = 1000;
    public static int PandaPrice = 1000;

}
