/*
 * Holds one set of player-facing strings for the current language and pushes it into UI Text
 * labels and localized sprites. Awake registers the static Instance, finds the GameProgress object
 * (and, in the scene named "menu", the StoreScreen object), then calls LoadLanguage. LoadLanguage
 * reads an integer language code from GameProgress and runs three steps in order. LoadText
 * overwrites the m_str fields through one per-language method, SetText copies those fields into
 * the labels, and SetImages loads sprites from a Resources folder named after the language. Which
 * labels and sprites are touched depends on whether the loaded scene is "menu".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance is expected per scene; it keeps its Text and Image references from the inspector
/// and rewrites them whenever LoadLanguage runs.
/// </summary>
public class LocalisationManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recent instance, so in a scene with two managers the one whose
	/// Awake ran last wins. SetText also reaches m_strLevel through this property instead of the
	/// field directly.
	/// </summary>
	public static LocalisationManager Instance { get; private set; }

	/// <summary>
	/// Members take the implicit values 0 to 6 in declaration order, the same integer codes matched
	/// by LoadText and GetLanguageString, so reordering members would break that mapping for any
	/// code that casts between them.
	/// </summary>
	public enum LANGUAGE
	{
		ENGLISH,
		GERMAN,
		FRENCH,
		SPANISH,
		RUSSIAN,
		JAPANESE,
		CHINESE_SIMPLIFIED,
		/// <summary>
		/// Equals 7, the number of real languages above it, because it comes last; adding a
		/// language before it keeps that count correct.
		/// </summary>
		TOTAL_LANGUAGES,
	}

	/// <summary>
	/// Source of the saved language code; looked up by name in Awake, and read by both LoadLanguage
	/// and GetLanguageString, so every refresh follows whatever GetLanguage currently returns.
	/// </summary>
	private GameProgress m_gameProgressScript;
	/// <summary>
	/// Assigned only when the loaded scene is "menu" and stays null elsewhere; SetText reads its
	/// level arrays only inside its own "menu" branch, which keeps the two in step.
	/// </summary>
	private StoreScreen m_storeScreenScript;

	//MENU LABELS
	public Text m_txtSettings;
	/// <summary>
	/// The reset prompt label receives two strings joined by a newline in SetText, so it needs room
	/// for two lines.
	/// </summary>
	public Text m_txtResetGame;
	public Text m_txtResetGameSuccess;
	public Text m_txtCustomisastion;
	public Text m_txtHairstyle;
	public Text m_txtEyewear;
	public Text m_txtCostume;
	public Text m_txtRestore;
	/// <summary>
	/// The first four location labels get the location titles, while m_txtLoc5 and m_txtLoc6 both
	/// get the under-construction string in SetText.
	/// </summary>
	public Text m_txtLoc1;
	public Text m_txtLoc2;
	public Text m_txtLoc3;
	public Text m_txtLoc4;
	/// <summary>
	/// The only label written outside the "menu" scene; every other label field may stay unassigned
	/// in non-menu scenes.
	/// </summary>
	public Text m_txtGameLost;
	public Text m_txtLoc5;
	public Text m_txtLoc6;
	public Text m_txtRestorePurchase;

	//HIGHRES GRAPHICS
	public Image m_ImgAchievements;
	/// <summary>
	/// Each Image below gets its sprite replaced by SetImages in the "menu" scene, so a sprite set
	/// in the inspector is only visible until the first LoadLanguage call.
	/// </summary>
	public Image m_ImgLoading;
	public Image m_ImgPlacardTut1;
	public Image m_ImgPlacardTut2;
	public Image m_ImgwheelOspin;

	//STRINGS
	public string m_strSettings = "Settings";
	/// <summary>
	/// These initializers only survive while the saved language code lies outside 0 to 6, because
	/// Awake calls LoadText, which otherwise overwrites every string field before any label is set.
	/// Public fields are serialized by Unity, so a value edited in the inspector replaces the
	/// initializer for that instance.
	/// </summary>
	public string m_strCredits = "Credits";
	public string m_strReset = "Reset";
	public string m_strResetGame = "Reset Game ?";
	public string m_strLoseProgress = "You will lose all game progress!";
	public string m_strGameReset = "Game has been reset!";
	public string m_strCustomisation = "Customisation";
	public string m_strLevel = "Level";
	public string m_strHairstyle = "Hairstyle";
	public string m_strEyewear = "Eyewear";
	public string m_strCostume = "Costume";
	public string m_strRestore = "Restore";

	public string m_strLoc1Title = "Couch Potatoes";
	public string m_strLoc2Title = "Saucy Chefs";
	public string m_strLoc3Title = "Little Sprinklers";
	public string m_strLoc4Title = "Sweet Dreamers";

	/// <summary>
	/// Tutorial and objective strings are held here for other code to read; SetText never writes
	/// them into a label.
	/// </summary>
	public string m_strTut1TapBattery = "Tap the 'battery' to move the 'charge'";
	public string m_strTut2TapBattery = "Tap the battery to see the influence region";
	public string m_strObjective1 = "Collect 3 golden stars";
	public string m_strObjective2 = "Collect 3 colored stars";
	public string m_strObjective3 = "Collect all stars in time";
	public string m_strGameLost = "Game Lost";

	/// <summary>
	/// Popup, tip and death strings are likewise only stored here and read through Instance by
	/// other code.
	/// </summary>
	public string m_strPopupQuitGame = "Are you sure you want to quit the game ?";
	public string m_strPopupTutComplete = "Congrats! You have successfully completed the tutorials";
	public string m_strPopupUniteCouple = "Now lets untangle the couple and unite them!";
	public string m_strPopupNewLocation = "A new location is available !";
	public string m_strPopupFinishLevels = "To unlock this location, please finish all levels before this";
	public string m_strPopupMoreLevels = "This item requires more levels to get unlocked!";
	public string m_strPopupPhotoAchieve = "Congrats! You have collected a photograph and unlocked an achievement";
	public string m_strPopupSpinsCollected = "Spins were collected. You can spin the wheel anytime !";

	public string m_strTipUseSpinwheel = "Use Spin Wheel to earn hints";
	public string m_strTipCustomUnlock = "Hairstyle, Eyewear and Costumes are unlocked with levels";
	public string m_strTipHintSolve = "Hints will solve the puzzle without losing life";
	public string m_strTipSpinToSpin = "Use Spin Wheel to earn more spins";
	public string m_strTipTrophy = "Clear 3 modes with 3 stars to win a Trophy";
	public string m_strTipHiddenPhoto = "Collect hidden photos to unlock an Achievement.";
	public string m_strTipExtraCharge = "Extra charge will power up a dead battery";
	public string m_strTipSpinCharge = "Use Spin Wheel to get battery charge";
	public string m_strTimeToNextSpin = "Time to next spin";
	public string m_strUnderConstruction = "Under Construction";

	public string m_strWatchVideo = "Watch a video ad to continue the game";
	public string m_strDeathString = "Oops..the string got too long!";
	public string m_strDeathInsulator = "Oops..you touched an insulator!";
	public string m_strDeathLone = "Oops..a lone charge caught you!";
	public string m_strVideoHints = "Watch a video ad to equip a hint";
	public string m_strVideoCharge = "Watch a video ad to equip a battery charge";
	public string m_strRestorePurchase  = "Restore In-App Purchases?";
	public string m_strInfiniteSpins = "Infinite Spins";
	public string m_strNoAds = "NO Ads";
	public string m_strIAPPrice = "@ /n $1.99";
	public string m_strRateHeader = "Did you like TANGLED UP! ?";
	public string m_strRateDesc = "Please rate our game, It helps us serve you better";

	public string m_strTutAttractTitle = "LAW OF ATTRACTION";
	public string m_strTutAttractDesc = "OPPOSITES ATTRACT";
	public string m_strTutRepelTitle = "OPPOSITES ATTRACT";
	public string m_strTutRepelDesc = "SAME REPEL";
	public string m_strTutRegion = "BATTERIES HAVE THEIR INFLUENCE REGION";
	public string m_strTutInsulator = "AVOID THE INSULATOR";
	public string m_strTutBattery = "BATTERY WITH LIMITED TAPS";
	public string m_strTutConductor = "CONDUCTOR MOVES CHARGES FASTER";
	public string m_strTutSemiconductor = "SEMI-CONDUCTOR MOVES CHARGES SLOWER";
	public string m_strTutLonecharges = "LONE CHARGES ATTRACT AND REPEL CHARGES";
	public string m_strTutCage = "GET THE BUTTON PRESSED TO FREE THE CHARGE";

	/// <summary>
	/// Shop strings; m_strBuy and m_strFree are written into labels by SetText, the rest are left
	/// for other code to read.
	/// </summary>
	public string m_strHints = "Hints";
	public string m_strCharge = "Charge";
	public string m_strFree = "Free";
	public string m_strBuy = "Buy";
	public string m_strBestValue = "Best Value";
	/// <summary>
	/// Each array needs at least six assigned elements, since SetText writes indices 0 to 5 of all
	/// three with no length check.
	/// </summary>
	public Text[] m_txtHairLevels = new Text[6];
	public Text[] m_txtEyeLevels = new Text[6];
	public Text[] m_txtNeckLevels = new Text[6];
	/// <summary>
	/// All three free-item labels receive the same m_strFree text.
	/// </summary>
	public Text m_txtCustomHairFree;
	public Text m_txtCustomEyeFree;
	public Text m_txtCustomNeckFree;
	public string m_strRemoveAds = "Remove Ads";
	public string m_strGetSpins = "Get 10 Spins";
	public string m_strAlreadyBoughtNoAds = "You bought this In-App.";

	/// <summary>
	/// SetText uses m_strStarterPack for both the button and the panel title, so those two labels
	/// always match.
	/// </summary>
	public string m_strStarterPack = "Starter Pack";
	public string m_strBonusSpins = "10 Bonus Spins";
	public Text m_txtStarterPackBtn;
	public Text m_txtStarterPack;
	/// <summary>
	/// Receives the bonus string wrapped in SetText's fixed "(&amp; 10 " prefix and ")" suffix, so
	/// the number ten is not translated per language.
	/// </summary>
	public Text m_txtBonusSpins;
	public Text m_txtStarterPackBuy;
	public string m_strNoNetworkAds = "No network or ads found";

	/// <summary>
	/// Runs LoadLanguage inside Awake so the labels and sprites already hold the saved language
	/// before any Start method runs.
	/// </summary>
	void Awake()
	{
		// Assigned before the lookups below so Instance is set even if one of those lookups fails.
		Instance = this;
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// call that follows would then throw, so every scene using this manager needs an active
		// GameProgress object.
		m_gameProgressScript = GameObject.Find("GameProgress").GetComponent<GameProgress>();
		// Compares the active scene's name; only the "menu" scene is expected to contain the store
		// screen that SetText needs for its level labels.
		if (Application.loadedLevelName == "menu")
		{
			m_storeScreenScript = GameObject.Find ("StoreScreen").GetComponent<StoreScreen> ();
		}

		// Loads the saved language straight away rather than waiting for a language change.
		LoadLanguage();
	}

	/// <summary>
	/// Public so that a language change can re-apply text and sprites at runtime. LoadText must
	/// come first, because SetText and SetImages only read the m_str fields and the language code;
	/// reversing the order would show the previous language's text.
	/// </summary>
	public void LoadLanguage()
	{
		// The integer code from GameProgress selects one of the per-language methods; a code
		// outside 0 to 6 leaves the strings unchanged.
		LoadText(m_gameProgressScript.GetLanguage());
		SetText();
		// Sprites are reloaded on each call, so a language switch also swaps the localized images.
		SetImages();
	}

	/// <summary>
	/// Maps the current language code to the Resources folder name used in SetImages paths. For
	/// example, code 6 gives "Chinese_Simplified", so the loading sprite is read from
	/// "Chinese_Simplified/Menu/loading".
	/// </summary>
	public string GetLanguageString()
	{
		var language = m_gameProgressScript.GetLanguage();
		// Fallback for any code the switch does not match, so an unknown language still loads the
		// English sprites instead of an empty path prefix.
		string str = "English";

		// These cases must stay aligned with those in LoadText and with the order of LANGUAGE,
		// otherwise text and sprites could come from different languages.
		switch (language)
		{
		case 0:
			str = "English";
			break;
		case 1:
			str = "German";
			break;
		case 2:
			str = "French";
			break;
		case 3:
			str = "Spanish";
			break;
		case 4:
			str = "Russian";
			break;
		case 5:
			str = "Japanese";
			break;
		case 6:
			str =  "Chinese_Simplified";
			break;
		}
		// Reads the language again on every call, so SetImages calls GetLanguageString once per
		// sprite path and picks up the same code each time within one LoadLanguage.
		return str;
	}

	/// <summary>
	/// Has no default case, so an unrecognized code keeps whatever strings were loaded before,
	/// either an earlier language or the field initializers.
	/// </summary>
	public void LoadText(int language)
	{
		// Code 0 to 6 correspond to ENGLISH through CHINESE_SIMPLIFIED in LANGUAGE.
		switch (language)
		{
		case 0:
			LoadEnglishText();
			break;
		case 1:
			LoadGermanText();
			break;
		case 2:
			LoadFrenchText();
			break;
		case 3:
			LoadSpanishText();
			break;
		case 4:
			LoadRussianText();
			break;
		case 5:
			LoadJapaneseText();
			break;
		case 6:
			LoadChineseSimplifiedText();
			break;
		}
	}

	/// <summary>
	/// Each language method assigns the string fields one by one; a field that one of them leaves
	/// out would keep the text from the previously loaded language after a runtime switch, so a new
	/// field must be added to all seven.
	/// </summary>
	void LoadEnglishText()
	{
		m_strSettings = "Settings";
		m_strCredits = "Credits";
		m_strReset = "Reset";
		m_strResetGame = "Reset Game ?";
		m_strLoseProgress = "You will lose all game progress !";
		m_strGameReset = "Game has been reset";
		m_strCustomisation = "Customisation";
		m_strLevel = "Level";
		m_strHairstyle = "Hairstyle";
		m_strEyewear = "Eyewear";
		m_strCostume = "Costume";
		m_strRestore = "Restore";

		m_strLoc1Title = "Couch Potatoes";
		m_strLoc2Title = "Saucy Chefs";
		m_strLoc3Title = "Little Sprinklers";
		m_strLoc4Title = "Sweet Dreamers";

		m_strTut1TapBattery = "Tap the 'battery' to move the 'charge'";
		m_strTut2TapBattery = "Tap the battery to see the influence region";
		m_strObjective1 = "Collect 3 golden stars";
		m_strObjective2 = "Collect 3 colored stars";
		m_strObjective3 = "Collect all stars in time";
		m_strGameLost = "Game Lost";

		m_strPopupQuitGame = "Are you sure you want to quit the game ?";
		m_strPopupTutComplete = "Congrats! You have successfully completed the tutorials";
		m_strPopupUniteCouple = "Now lets untangle the couple and unite them!";
		m_strPopupNewLocation = "A new location is available !";
		m_strPopupFinishLevels = "To unlock this location, please finish all levels before this";
		m_strPopupMoreLevels = "This item requires more levels to get unlocked!";
		m_strPopupPhotoAchieve = "Congrats! You have collected a photograph and unlocked an achievement";
		m_strPopupSpinsCollected = "Spins were collected. You can spin the wheel anytime !";

		m_strTipUseSpinwheel = "Use Spin Wheel to earn hints";
		m_strTipCustomUnlock = "Hairstyle, Eyewear and Costumes are unlocked with levels";
		m_strTipHintSolve = "Hints will solve the puzzle without losing life";
		m_strTipSpinToSpin = "Use Spin Wheel to earn more spins";
		m_strTipTrophy = "Clear 3 modes with 3 stars to win a Trophy";
		m_strTipHiddenPhoto = "Collect hidden photos to unlock an Achievement";
		m_strTipExtraCharge = "Extra charge will power up a dead battery";
		m_strTipSpinCharge = "Use Spin Wheel to get battery charge";
		m_strTimeToNextSpin = "Time to next spin";
		m_strUnderConstruction = "Under Construction";

		m_strWatchVideo = "Watch a video ad to continue the game.";
		m_strDeathString = "Oops..the string got too long!";
		m_strDeathInsulator = "Oops..you touched an insulator!";
		m_strDeathLone = "Oops..a lone charge caught you!";
		m_strVideoHints = "Watch a video ad to equip a hint";
		m_strVideoCharge = "Watch a video ad to equip a battery charge";
		m_strRestorePurchase  = "Restore In-App Purchases?";
		m_strInfiniteSpins = "Infinite Spins";
		m_strNoAds = "NO Ads";
		// Stored only; SetText never writes this price text into a label.
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "Please rate our game, It helps us serve you better";

		m_strTutAttractTitle = "LAW OF ATTRACTION";
		m_strTutAttractDesc = "OPPOSITES ATTRACT";
		m_strTutRepelTitle = "LAW OF REPULSION";
		m_strTutRepelDesc = "SAME REPEL";
		m_strTutRegion = "BATTERIES HAVE THEIR INFLUENCE REGION";
		m_strTutInsulator = "AVOID THE INSULATOR";
		m_strTutBattery = "BATTERY WITH LIMITED TAPS";
		m_strTutConductor = "CONDUCTOR MOVES CHARGES FASTER";
		m_strTutSemiconductor = "SEMI-CONDUCTOR MOVES CHARGES SLOWER";
		m_strTutLonecharges = "LONE CHARGES ATTRACT AND REPEL CHARGES";
		m_strTutCage = "GET THE BUTTON PRESSED TO FREE THE CHARGE";

		m_strHints = "Hints";
		m_strCharge = "Charge";
		m_strFree = "Free";
		m_strBuy = "Buy";
		m_strBestValue = "Best Value";
		m_strRemoveAds = "Remove Ads";
		// Stored only; SetText never writes this into a label.
		m_strGetSpins = "Get 10 Spins";
		m_strAlreadyBoughtNoAds = "You bought this In-App.";

		m_strStarterPack = "Starter Pack";
		// Lacks a number because SetText adds "(& 10 " in front, giving "(& 10 Bonus Spins)" on
		// the label; the English field initializer keeps a "10" of its own but is overwritten
		// here.
		m_strBonusSpins = "Bonus Spins";
		m_strNoNetworkAds = "No network or ads found";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with Japanese values; the rate header keeps the English
	/// text.
	/// </summary>
	void LoadJapaneseText()
	{
		m_strSettings = "設定";
		m_strCredits = "クレジット";
		m_strReset = "リセット";
		m_strResetGame = "ゲームをリセットしますか？";
		m_strLoseProgress = "これまでのデータが削除されます！";
		m_strGameReset = "ゲームがリセットされました！";
		m_strCustomisation = "カスタマイズ";
		m_strLevel = "レベル";
		m_strHairstyle = "ヘアースタイル";
		m_strEyewear = "メガネ";
		m_strCostume = "コスチューム";
		m_strRestore = "戻す";

		m_strLoc1Title = "カウチポテトス";
		m_strLoc2Title = "ソーシーシェフス";
		m_strLoc3Title = "リトルスプリンクラーズ";
		m_strLoc4Title = "スイートドリーマーズ";

		m_strTut1TapBattery = "「バッテリー」をタップして「チャージ」に移動";
		m_strTut2TapBattery = "バッテリーをタップして影響力の範囲を確認";
		m_strObjective1 = "ゴールデンスターを3つ集める";
		m_strObjective2 = "カラースターを3つ集める";
		m_strObjective3 = "時間内に全てのスターを集める";
		m_strGameLost = "ゲームオーバー";

		m_strPopupQuitGame = "本当にゲームをやめますか？";
		m_strPopupTutComplete = "おめでとう！チュートリアルを完了しました";
		m_strPopupUniteCouple = "ペアをほどいて、くっつけましょう！";
		m_strPopupNewLocation = "新しい場所に行けるようになりました！";
		m_strPopupFinishLevels = "この場所をアンロックするには、これまでの全てのレベルを終了してください";
		m_strPopupMoreLevels = "このアイテムをゲットするにはもっとレベルをアンロックしてください！";
		m_strPopupPhotoAchieve = "おめでとう！写真を集め、レベルをアンロックしました。";
		m_strPopupSpinsCollected = "スピンが集まりました。ルーレットを回すことができます！";

		m_strTipUseSpinwheel = "ルーレットを回してヒントをゲット";
		m_strTipCustomUnlock = "ヘアースタイル、メガネ、コスチュームはレベルアップごとにアンロックされます";
		m_strTipHintSolve = "ヒントを使ってライフを使わずパズルを解く";
		m_strTipSpinToSpin = "ルーレットでもっとスピンをゲット";
		m_strTipTrophy = "3つのモードを3つのスターでクリアしてトロフィーを勝ち取る";
		m_strTipHiddenPhoto = "隠れた写真を集め、レベルをアンロック";
		m_strTipExtraCharge = "充電切れのバッテリーをチャージで充電";
		m_strTipSpinCharge = "ルーレットでバッテリーをチャージ";
		m_strTimeToNextSpin = "次のスピンまでの時間";
		m_strUnderConstruction = "工事中";

		m_strWatchVideo = "動画広告を観てゲームを続ける";
		m_strDeathString = "おっと…。文字列が長すぎます！";
		m_strDeathInsulator = "おっと…。絶縁体に触れました！";
		m_strDeathLone = "おっと…。単独の突撃に捕まりました！";
		m_strVideoHints = "動画広告を観てヒントをもらう";
		m_strVideoCharge = "動画広告を観てバッテリーを充電する";
		m_strRestorePurchase  = "アプリ内課金を元に戻しますか？";
		m_strInfiniteSpins = "無制限スピン";
		m_strNoAds = "広告なし";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "弊社のゲームを評価して下さい。より良いサービスを提供するための参考にさせていただきます。";

		m_strTutAttractTitle = "引き合う法則";
		m_strTutAttractDesc = "反対は引き合う";
		m_strTutRepelTitle = "反発のルール";
		m_strTutRepelDesc = "同じ反発";
		m_strTutRegion = "バッテリーには影響力の範囲があります";
		m_strTutInsulator = "絶縁体をさける";
		m_strTutBattery = "\t限られたタップのバッテリー";
		m_strTutConductor = "伝導体はチャージャーを早く動かします";
		m_strTutSemiconductor = "半導体はチャージャーを遅く動かします";
		m_strTutLonecharges = "単独のチャージは引き合い、反発します";
		m_strTutCage = "ボタンを押してチャージを放つ";

		m_strHints = "ヒント";
		m_strCharge = "電気";
		m_strFree = "フリー";
		m_strBuy = " 購入";
		m_strBestValue = "お買い得";
		m_strRemoveAds = "広告なし";
		m_strGetSpins = "10無料スピン";
		m_strAlreadyBoughtNoAds = "あなたは、このアプリ内を買った";

		m_strStarterPack = "スターターパック";
		m_strBonusSpins = "ボーナススピン";
		m_strNoNetworkAds = "ネットワークがないまたは広告を発見";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with Simplified Chinese values; the rate header keeps the
	/// English text.
	/// </summary>
	void LoadChineseSimplifiedText()
	{
		m_strSettings = "设置";
		m_strCredits = "鸣谢";
		m_strReset = "重置";
		m_strResetGame = "是否重置游戏？";
		m_strLoseProgress = "你将丢失全部游戏进度！";
		m_strGameReset = "游戏已被重置！";
		m_strCustomisation = "自定义";
		m_strLevel = "等级";
		m_strHairstyle = "发型";
		m_strEyewear = "眼镜";
		m_strCostume = "服饰";
		m_strRestore = "还原";

		m_strLoc1Title = "沙发马铃薯";
		m_strLoc2Title = "粗俗厨师";
		m_strLoc3Title = "小喷头";
		m_strLoc4Title = "甜蜜梦想家";

		m_strTut1TapBattery = "点击'电池'来移动'电能'";
		m_strTut2TapBattery = "点击电池可以查看它的效力范围";
		m_strObjective1 = "收集3颗金星";
		m_strObjective2 = "收集3颗彩星";
		m_strObjective3 = "在时限内收集所有星星";
		m_strGameLost = "游戏失败";

		m_strPopupQuitGame = "你是否确定要退出游戏？";
		m_strPopupTutComplete = "恭喜！你已成功完成教学模式";
		m_strPopupUniteCouple = "现在我们来把两人解开，让他们团结起来！";
		m_strPopupNewLocation = "有一个可用的新地点！";
		m_strPopupFinishLevels = "请先完成之前所有的等级才能解锁该地点";
		m_strPopupMoreLevels = "此物品要求更多的等级才能解锁！";
		m_strPopupPhotoAchieve = "恭喜！你已经收集到了一张相片，并解锁了一个成就";
		m_strPopupSpinsCollected = "已收集到转轮。你可以随时转动旋转轮！";

		m_strTipUseSpinwheel = "使用旋转轮获得提示";
		m_strTipCustomUnlock = "发型、眼镜和服饰会随着等级的提升而解锁";
		m_strTipHintSolve = "使用提示能够在不损失生命的情况下解开谜题";
		m_strTipSpinToSpin = "使用旋转轮获得更多提示";
		m_strTipTrophy = "以3颗星的成绩通关3个模式就能赢取一个奖杯";
		m_strTipHiddenPhoto = "收集隐藏的照片来解锁一项成就。";
		m_strTipExtraCharge = "额外的电能可以为没电的电池补充电能";
		m_strTipSpinCharge = "使用旋转轮获得电池电能";
		m_strTimeToNextSpin = "是时候再来转一次";
		m_strUnderConstruction = " 正在建设";

		m_strWatchVideo = "观看视频广告，继续游戏。";
		m_strDeathString = "哎呀..字符串太长了！";
		m_strDeathInsulator = "哎呀..您触摸到了绝缘体！";
		m_strDeathLone = "哎呀..您要执行一个单独的任务!";
		m_strVideoHints = "观看视频广告，获得提示。";
		m_strVideoCharge = "观看视频广告，对电池充电。";
		m_strRestorePurchase  = "是否恢复应用内购买？";
		m_strInfiniteSpins = "无限旋转";
		m_strNoAds = "无广告";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "请支持我们的游戏它有助于我们更好地为你服务";

		m_strTutAttractTitle = "吸引法则";
		m_strTutAttractDesc = "异性相吸";
		m_strTutRepelTitle = "排斥力法则";
		m_strTutRepelDesc = "同性相斥";
		m_strTutRegion = "电池拥有自己的效力范围";
		m_strTutInsulator = "避开绝缘体";
		m_strTutBattery = "电池点击次数有限";
		m_strTutConductor = "导体能更快速地移动电能";
		m_strTutSemiconductor = "半导体移动电能的速度较慢";
		m_strTutLonecharges = "单独的电能会吸引或排斥其他电能";
		m_strTutCage = "按住按钮来释放电能";

		m_strHints = "提示";
		m_strCharge = "电费";
		m_strFree = "自由";
		m_strBuy = "购买";
		m_strBestValue = "最超值";
		m_strRemoveAds = "没有广告";
		m_strGetSpins = "10自由旋转";
		m_strAlreadyBoughtNoAds = "你购买这个应用程序中";

		m_strStarterPack = "入门包";
		m_strBonusSpins = "奖金旋转";
		m_strNoNetworkAds = "没有网络或广告发现";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with German values; the rate header keeps the English
	/// text.
	/// </summary>
	void LoadGermanText()
	{
		m_strSettings = "Einstellungen";
		m_strCredits = "Abspann";
		m_strReset = "Zurücksetzen";
		m_strResetGame = "Spiel Zurücksetzten?";
		m_strLoseProgress = "Du wirst deinen ganzen Spielstand verlieren!";
		m_strGameReset = "Das Spiel wurde zurückgesetzt!";
		m_strCustomisation = "Anpassung";
		m_strLevel = "Level";
		m_strHairstyle = "Frisur";
		m_strEyewear = "Brille";
		m_strCostume = "Kostüm";
		m_strRestore = "Wiederherstellen";

		m_strLoc1Title = "Couch-Potato";
		m_strLoc2Title = "Neckische Köche";
		m_strLoc3Title = "Kleine Sprinkler";
		m_strLoc4Title = "Süße Träumer";

		m_strTut1TapBattery = "Berühre die 'Batterie' um die 'Ladung' zu bewegen.";
		m_strTut2TapBattery = "Berühre die Batterie um den Einflussbereich zu sehen.";
		m_strObjective1 = "Sammle 3 goldene Sterne.";
		m_strObjective2 = "Sammle 3 farbige Sterne.";
		m_strObjective3 = "Sammle alle Sterne rechtzeitig.";
		m_strGameLost = "Spiel Verloren";

		m_strPopupQuitGame = "Willst du das Spiel sicher beenden?";
		m_strPopupTutComplete = "Glückwunsch! Du hast hast alle Trainingseinheiten erfolgreich bestanden.";
		m_strPopupUniteCouple = "Lass uns das Paar entwirren und sie zusammenführen!";
		m_strPopupNewLocation = "Ein neue Region wurde freigeschalten!";
		m_strPopupFinishLevels = "Absolviere alle Level um diese Region zu freizuschalten.";
		m_strPopupMoreLevels = "Dieser Gegenstand benötigt mehr freigeschaltete Level!";
		m_strPopupPhotoAchieve = "Glückwunsch! Du hast hast ein Foto gesammelt und ein Achievement freigeschaltet.";
		m_strPopupSpinsCollected = "Du hast Spins gesammelt. Du kannst das Rad jederzeit drehen!";

		m_strTipUseSpinwheel = "Dreh das Rad um Tips zu erhalten.";
		m_strTipCustomUnlock = "Frisuren, Brillen und Kostüme werden mit Leveln freigeschalten.";
		m_strTipHintSolve = "Tips lösen das Puzzle ohne dabei Leben zu verlieren.";
		m_strTipSpinToSpin = "Dreh das Spin Rad um mehr Spins zu erhalten.";
		m_strTipTrophy = "Schalte 3 Kategorien mit 3 Sternen frei um eine Trophäe zu gewinnen.";
		m_strTipHiddenPhoto = "Sammle versteckte Fotos um ein Achievement freizuschalten.";
		m_strTipExtraCharge = "Extra Ladung lädt eine leere Batterie auf.";
		m_strTipSpinCharge = "Benutze das Spin Rad um deine  Batterie zu laden.";
		m_strTimeToNextSpin = "Zeit bis zum nächsten Drehen";
		m_strUnderConstruction = " lm Bau";

		m_strWatchVideo = "Videowerbung anschauen um weiter zu spielen";
		m_strDeathString = "Hoppla..Die Schnur ist zu lang geworden!";
		m_strDeathInsulator = "Hoppla..du hast einen Isolator berührt!";
		m_strDeathLone = "Hoppla..ein einsame Ladung hat dich gefangen!";
		m_strVideoHints = "Videowerbung anschauen um einen Hinweis zu erhalten";
		m_strVideoCharge = "Videowerbung anschauen um Batterieladung zu erhalten";
		m_strRestorePurchase  = "In-App Einkaufwiederherstellen";
		m_strInfiniteSpins = "Unendlichviele Spins";
		m_strNoAds = "KeineWerbung";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "Bitte bewertet unser Spiel Es hilft uns ein besseres Spiel zu erschaffen";

		m_strTutAttractTitle = "DAS GESETZ DER ANZIEHUNG";
		m_strTutAttractDesc = "GEGENSÄTZE ZIEHEN SICH AN";
		m_strTutRepelTitle = "DAS GESETZ DER ABSTOßUNG";
		m_strTutRepelDesc = "DASSELBE STÖßT SICH AB";
		m_strTutRegion = "BATTERIEN HABEN IHREN EINFLUSSBEREICH";
		m_strTutInsulator = "VERMEIDE DEN ISOLATOR";
		m_strTutBattery = "BATTERIEN MIT LIMITIERTEN EINHEITEN";
		m_strTutConductor = "LEITER BEWEGT LADUNGEN SCHNELLER";
		m_strTutSemiconductor = "HALBLEITER BEWEGT LADUNGEN LANGSAMER";
		m_strTutLonecharges = "EINZELNE LADUNGEN ZIEHEN LADUNGEN AN UND STOSSEN SIE AB";
		m_strTutCage = "DRÜCK DEN BUTTON UM DIE LADUNG ZU BEFREIEN";

		m_strHints = "Tipps";
		m_strCharge = "Belastungen";
		m_strFree = "Frei";
		m_strBuy = "Kaufen";
		m_strBestValue = "Bester Wert";
		m_strRemoveAds = "Keine Anzeigen";
		m_strGetSpins = "10 Gratis-Spins";
		m_strAlreadyBoughtNoAds = "Sie kaufte diese In-App";
		
		m_strStarterPack = "Anfänger Packet";
		m_strBonusSpins = "Bonusspiele";
		m_strNoNetworkAds = "Kein Netzwerk oder Anzeigen gefunden";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with French values; the rate header keeps the English
	/// text.
	/// </summary>
	void LoadFrenchText()
	{
		m_strSettings = "Paramètres";
		m_strCredits = "Crédits";
		m_strReset = "Réinitialiser";
		m_strResetGame = "Réinitialiser le Jeu ?";
		m_strLoseProgress = "Vous allez perdre toute la progression du jeu!";
		m_strGameReset = "Le Jeu a été réinitialisé !";
		m_strCustomisation = "Personnalisation";
		m_strLevel = "Niveau";
		m_strHairstyle = "Coiffure";
		m_strEyewear = "Lunettes";
		m_strCostume = "Costume";
		m_strRestore = "Restaurer";

		m_strLoc1Title = "Patates sur Canapé";
		m_strLoc2Title = "Chefs Provocant";
		m_strLoc3Title = "Petits Arroseurs";
		m_strLoc4Title = "Doux Rêveurs";

		m_strTut1TapBattery = "Appuyez sur la «pile» pour déplacer la «charge»";
		m_strTut2TapBattery = "Appuyez sur la batterie pour voir la surface d'influence";
		m_strObjective1 = "Collecter 3 étoiles d'or";
		m_strObjective2 = "Collecter 3 étoiles colorées";
		m_strObjective3 = "Collecter toutes les étoiles à temps";
		m_strGameLost = "Jeu perdu";

		m_strPopupQuitGame = "Êtes - vous sûr de vouloir quitter le jeu ?";
		m_strPopupTutComplete = "Félicitations! Vous avez terminé avec succès les tutoriels";
		m_strPopupUniteCouple = "Maintenant, démêlons le couple et unissons-les!";
		m_strPopupNewLocation = "Un nouvel emplacement est disponible!";
		m_strPopupFinishLevels = "Pour déverrouiller cet emplacement, veuillez terminer tous les niveaux avant";
		m_strPopupMoreLevels = "Cet élément exige plus de niveaux pour qu'il soit déverrouillé!";
		m_strPopupPhotoAchieve = "Félicitations! Vous avez recueilli une photographie et déverrouillé un accomplissement";
		m_strPopupSpinsCollected = "Des tours ont été recueillis. Vous pouvez faire tourner la roue à tout moment!";

		m_strTipUseSpinwheel = "Tournez la Roue pour gagner des indices";
		m_strTipCustomUnlock = "Coiffure, Lunettes et Costumes sont déverrouillés avec des niveaux";
		m_strTipHintSolve = "Les Indices vont résoudre le casse-tête sans perdre de vie";
		m_strTipSpinToSpin = "Tournez la Roue pour gagner plus de tours";
		m_strTipTrophy = "Effacer 3 modes avec 3 étoiles pour gagner un trophée";
		m_strTipHiddenPhoto = "Collecter les photos cachées pour débloquer un succès.";
		m_strTipExtraCharge = "Une charge supplémentaire rechargera une batterie morte";
		m_strTipSpinCharge = "Utilisez Spin Wheel pour obtenir la charge de la batterie";
		m_strTimeToNextSpin = "Temps pour un prochain tour";
		m_strUnderConstruction = "En cours de construction";

		m_strWatchVideo = "Regardez une vidéo pour continuez le jeu";
		m_strDeathString = "Oops...La phrase est trop longue!";
		m_strDeathInsulator = "Ooops…tu as touché un insulateur !";
		m_strDeathLone = "Oops…une charge solitaire t'a attrapé!";
		m_strVideoHints = "Regardez une vidéo pour équiper un indice";
		m_strVideoCharge = "Regardez une vidéo pour équiper un chargement de batterie";
		m_strRestorePurchase  = "Restaure les achatsintégrés ?";
		m_strInfiniteSpins = "Tours infinis";
		m_strNoAds = "Pas de publicités";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "Votez pour notre jeu, merci. Cela nous aide de mieux vous servir";

		m_strTutAttractTitle = "LOI DE L'ATTRACTION";
		m_strTutAttractDesc = "LES OPPOSES S'ATTIRENT";
		m_strTutRepelTitle = "DROIT DE RÉPULSION";
		m_strTutRepelDesc = "REPOUSSER IDENTIQUE";
		m_strTutRegion = "LES PILES ONT LEUR SURFACE D'INFLUENCE";
		m_strTutInsulator = "ÉVITER L'INSULATEUR";
		m_strTutBattery = "BATTERIES AVEC CONNEXIONS LIMITÉES";
		m_strTutConductor = "UN CONDUCTEUR DÉPLACE LES CHARGES PLUS RAPIDEMENT";
		m_strTutSemiconductor = "UN SEMI-CONDUCTEUR DÉPLACE LES CHARGES PLUS DOUCEMENT";
		m_strTutLonecharges = "DES CHARGES SEULES CHARGEMENTS SEULES ATTIRENT ET REPOUSSENT LES CHARGEMENTS";
		m_strTutCage = "APPUYEZ SUR UN BOUTON POUR LIBÉRER LA CHARGE";

		m_strHints = "Conseils";
		m_strCharge = "Des charges";
		m_strFree = "Gratuit";
		m_strBuy = "Acheter";
		m_strBestValue = "Meilleure valeur";
		m_strRemoveAds = "Aucune annonce";
		m_strGetSpins = "10 tours gratuits";
		m_strAlreadyBoughtNoAds = "Vous avez acheté cette In-App";

		m_strStarterPack = "Kit de départ";
		m_strBonusSpins = "Tours de bonus gratuits";
		m_strNoNetworkAds = "Aucun réseau ou annonces trouvées";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with Spanish values; the rate header keeps the English
	/// text.
	/// </summary>
	void LoadSpanishText()
	{
		m_strSettings = "Ajustes";
		m_strCredits = "Créditos";
		m_strReset = "Reiniciar";
		m_strResetGame = "¿Reiniciar el Juego?";
		m_strLoseProgress = "¡Perderás todo lo avanzado!";
		m_strGameReset = "¡Juego reiniciado!";
		m_strCustomisation = "Personalización";
		m_strLevel = "Nivel";
		m_strHairstyle = "Peinado";
		m_strEyewear = "Gafas";
		m_strCostume = "Vestido";
		m_strRestore = "Restaurar";

		m_strLoc1Title = "Adictos a la TV";
		m_strLoc2Title = "Pícaros Cocineros";
		m_strLoc3Title = "Pequeños Rociadores";
		m_strLoc4Title = "Dulces Soñadores";

		m_strTut1TapBattery = "Toca la 'batería' para mover la 'carga'";
		m_strTut2TapBattery = "Toca la batería para ver el área de influencia";
		m_strObjective1 = "Recoge 3 estrellas doradas";
		m_strObjective2 = "Recoge 3 estrellas de color";
		m_strObjective3 = "Recoge a tiempo todas las estrellas";
		m_strGameLost = "Juego Perdido";

		m_strPopupQuitGame = "¿Seguro que quieres salir del juego?";
		m_strPopupTutComplete = "¡Felicidades! Completaste con éxito los tutoriales";
		m_strPopupUniteCouple = "¡Ahora desenredemos la pareja y unámosla!";
		m_strPopupNewLocation = "¡Nueva ubicación disponible!";
		m_strPopupFinishLevels = "Para desbloquear esta ubicación, termina los niveles anteriores";
		m_strPopupMoreLevels = "¡Este elemento necesita más niveles para desbloquearse!";
		m_strPopupPhotoAchieve = "¡Felicidades! Has recogido una fotografía y desbloqueado un logro";
		m_strPopupSpinsCollected = "Giros recogidos. ¡Gira la ruleta en cualquier momento!";

		m_strTipUseSpinwheel = "Usa la Ruleta para ganar pistas";
		m_strTipCustomUnlock = "Peinado, Gafas y Vestidos se desbloquearon con niveles";
		m_strTipHintSolve = "Las pistas resolverán el acertijo sin perder vidas";
		m_strTipSpinToSpin = "Utiliza la Ruleta para ganar más giros";
		m_strTipTrophy = "Quita 3 modos con 3 estrellas para ganar un Trofeo";
		m_strTipHiddenPhoto = "Recoge imágenes ocultas para desbloquear el Logro.";
		m_strTipExtraCharge = "La Carga Extra activará una batería agotada";
		m_strTipSpinCharge = "Usa la Ruleta para cargar la batería";
		m_strTimeToNextSpin = "Es hora del próximo giro";
		m_strUnderConstruction = "En construcción";

		m_strWatchVideo = "Mira un vídeo publicitario para continuar el juego";
		m_strDeathString = "¡Huy... ¡la cadena se hizo muy larga!";
		m_strDeathInsulator = "¡Huy... tocaste un aislador!";
		m_strDeathLone = "¡Huy... una carga solitaria te atrapó!";
		m_strVideoHints = "Mira un vídeo publicitario para conseguir una pista";
		m_strVideoCharge = "Mira un vídeo publicitario para obtener una carga de la batería";
		m_strRestorePurchase  = "¿RestaurarCompras de In-App?";
		m_strInfiniteSpins = "GirosInfinitos";
		m_strNoAds = "Sin Anuncios";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "Por favor calificá nuestro juego Esto nos ayuda a mejorar para tí";

		m_strTutAttractTitle = "LEY DE  ATRACCIÓN";
		m_strTutAttractDesc = "LOS OPUESTOS SE ATRAEN";
		m_strTutRepelTitle = "LEY DE REPULSIÓN";
		m_strTutRepelDesc = "LOS IGUALES SE REPELEN";
		m_strTutRegion = "LAS BATERÍAS TIENEN SU ÁREA DE INFLUENCIA";
		m_strTutInsulator = "EVITA EL AISLADOR";
		m_strTutBattery = "BATERÍAS CON TOQUES LIMITADOS";
		m_strTutConductor = "EL CONDUCTOR CARGA MÁS RÁPIDO";
		m_strTutSemiconductor = "EL SEMI-CONDUCTOR CARGA MÁS LENTO";
		m_strTutLonecharges = "LAS CARGAS LIBRES ATRAEN Y REPELEN CARGAS";
		m_strTutCage = "PULSA EL BOTÓN PARA LIBERAR LA CARGA";

		m_strHints = "Consejos";
		m_strCharge = "Cargos";
		m_strFree = "Gratis";
		m_strBuy = "Comprar";
		m_strBestValue = "Mejor valor";
		m_strRemoveAds = "No hay anuncios";
		m_strGetSpins = "10 giros gratis";
		m_strAlreadyBoughtNoAds = "Usted ha comprado esta aplicación en";

		m_strStarterPack = "Paquete de inicio";
		m_strBonusSpins = "Vueltas de bonificación";
		m_strNoNetworkAds = "No se han encontrado redes o anuncios";
	}

	/// <summary>
	/// Same field set as LoadEnglishText with Russian values; the rate header keeps the English
	/// text.
	/// </summary>
	void LoadRussianText()
	{
		m_strSettings = "Настройки";
		m_strCredits = "Титры";
		m_strReset = "Сброс";
		m_strResetGame = "Сбросить все настройки игры?";
		m_strLoseProgress = "Вы потеряете все достижения!";
		m_strGameReset = "Все настройки игры сброшены!";
		m_strCustomisation = "Индивидуальная настройка";
		m_strLevel = "Уровень";
		m_strHairstyle = "Прическа";
		m_strEyewear = "Очки";
		m_strCostume = "Костюм";
		m_strRestore = "Восстановить";

		m_strLoc1Title = "Домоседы";
		m_strLoc2Title = "Дерзкие повара";
		m_strLoc3Title = "Мини-душ";
		m_strLoc4Title = "Сладкие мечтатели";

		m_strTut1TapBattery = "Коснитесь 'батареи', чтобы перейти к 'зарядке'";
		m_strTut2TapBattery = "Коснитесь батареи, чтобы увидеть зону действия";
		m_strObjective1 = "Соберите 3 золотые звезды";
		m_strObjective2 = "Соберите 3 разноцветные звезды";
		m_strObjective3 = "Соберите все звезды за необходимое время";
		m_strGameLost = "Вы проиграли";

		m_strPopupQuitGame = "Вы уверены, что хотите выйти из игры?";
		m_strPopupTutComplete = "Поздравляем! Вы успешно прошли обучение";
		m_strPopupUniteCouple = "Теперь давайте освободим пару и объединим их!";
		m_strPopupNewLocation = "Доступна новая локация!";
		m_strPopupFinishLevels = "Чтобы иметь доступ в новую локацию необходимо завершить все предыдущие уровни";
		m_strPopupMoreLevels = "Для данной позиии необходимо пройти большее количество уровней!";
		m_strPopupPhotoAchieve = "Поздравляем! Вы собрали фотографию, и теперь вам доступно новое достижение";
		m_strPopupSpinsCollected = "Вращения  собраны. Сейчас вы можете вращать колесо в любое время!";

		m_strTipUseSpinwheel = "Используйте функцию «Колесо фортуны» для получения подсказок";
		m_strTipCustomUnlock = "Прическа, очки и костюмы становятся доступны по мере прохождения уровней";
		m_strTipHintSolve = "Подсказки позволят решить задачу без потери жизни";
		m_strTipSpinToSpin = "Используйте функцию «Колесо фортуны» для получения большего количества вращений";
		m_strTipTrophy = "Чтобы получить Трофей очистите три модуля с 3 звездами";
		m_strTipHiddenPhoto = "Чтобы Достижение стало доступно, соберите спрятанные фотографии";
		m_strTipExtraCharge = "Дополнительная подзарядка поможет зарядить разряженную батарею";
		m_strTipSpinCharge = "Используйте функцию Колесо фортуны чтобы зарядить батарею";
		m_strTimeToNextSpin = "Время до следующего вращения";
		m_strUnderConstruction = "Стадии строительства";

		m_strWatchVideo = "Посмотреть рекламу,  чтобы продолжить игру";
		m_strDeathString = "Вот незадача…Веревка слишком длинная!";
		m_strDeathInsulator = "Ой…вы задели изоляцию!";
		m_strDeathLone = "Ой…вы столкнулись с одиночным зарядом! ";
		m_strVideoHints = "Посмотреть рекламу, чтобы получить подсказку";
		m_strVideoCharge = "Посмотреть рекламу, чтобы получить заряд батареи";
		m_strRestorePurchase  = "Вернутьпокупки в приложении?";
		m_strInfiniteSpins = "Бесконечныештопора";
		m_strNoAds = "Безрекламы";
		m_strIAPPrice = "@ $1.99";
		m_strRateHeader = "Did you like TANGLED UP! ?";
		m_strRateDesc = "Оцените нашу игру Это помогает нам, служить вам лучше";

		m_strTutAttractTitle = "ЗАКОН ПРИТЯЖЕНИЯ";
		m_strTutAttractDesc = "ПРОТИВОПОЛОЖНОСТИ ПРИТЯГИВАЮТСЯ";
		m_strTutRepelTitle = "ЗАКОН ОТТАЛКИВАНИЯ";
		m_strTutRepelDesc = "ОДИНАКОВОЕ ОТТАЛКИВАЕТСЯ";
		m_strTutRegion = "БАТАРЕИ ИМЕЮТ СВОЮ ЗОНУ ДЕЙСТВИЯ";
		m_strTutInsulator = "ИЗБЕГАЙТЕ ИЗОЛЯЦИИ";
		m_strTutBattery = "БАТАРЕИ С ОГРАНИЧЕННЫМИ ВОЗМОЖНОСТЯМИ";
		m_strTutConductor = "ПРОВОДНИК ПОЗВОЛЯЕТ ЗАРЯЖАТЬСЯ БЫСТРЕЕ";
		m_strTutSemiconductor = "ПОЛУПРОВОДНИК ПРОВОДИТ ЗАРЯД МЕДЛЕННЕЕ";
		m_strTutLonecharges = "ОДИНОКИЕ ЗАРЯДЫ ПРИТЯГИВАЮТ И ОТТАЛКИВАЮТ ЗАРЯДЫ";
		m_strTutCage = "НАЖМИТЕ И УДЕРЖИВАЙТЕ КНОПКУ ДЛЯ ОСВОБОЖДЕНИЯ ЗАРЯДА";

		m_strHints = "Подсказки";
		m_strCharge = "грузы";
		m_strFree = "свободно";
		m_strBuy = "купить";
		m_strBestValue = "Лучшее значение";
		m_strRemoveAds = "Нет объявлений ";
		m_strGetSpins = "10 бесплатных вращений";
		m_strAlreadyBoughtNoAds = "Вы купили этот App";

		m_strStarterPack = "Стартовый пакет";
		m_strBonusSpins = "Бонус Вращение";
		m_strNoNetworkAds = "Нет сети или объявлений найдено";
	}

	/// <summary>
	/// Copies the current m_str fields into the labels without choosing a language itself, so it
	/// shows whatever LoadText last loaded. The scene name decides which set of labels exists: the
	/// menu labels in "menu", the game-lost label everywhere else.
	/// </summary>
	public void SetText()
	{
		// Every label in this branch must be assigned in the menu scene; one left empty stops the
		// method at that line, and the labels after it keep their old text.
		if (Application.loadedLevelName == "menu")
		{
			m_txtSettings.text = m_strSettings;
			// Puts the question and its warning on two lines of a single label.
			m_txtResetGame.text = m_strResetGame + "\n" + m_strLoseProgress;
			m_txtResetGameSuccess.text = m_strGameReset;
			m_txtCustomisastion.text = m_strCustomisation;

			// Six customisation slots per category; the bound matches the six-element label arrays
			// declared above.
			for (int i = 0; i < 6; i++)
			{
				// Reads index i + 1, so entry 0 of the level array is never shown and the array
				// needs at least seven entries. For example, with m_hairLevelNeeded[1] equal to 5,
				// the first hair label reads "Level 5" in English.
				m_txtHairLevels[i].text = m_strLevel + " " + m_storeScreenScript.m_hairLevelNeeded[i+1];
			}

			for (int i = 0; i < 6; i++)
			{
				// Goes through Instance rather than this; both give the same value when this
				// object is the registered instance.
				m_txtEyeLevels[i].text = Instance.m_strLevel + " " + m_storeScreenScript.m_eyeLevelNeeded[i + 1];
			}

			for (int i = 0; i < 6; i++)
			{
				// Same offset as the hair and eyewear loops, so neck slot i shows the level stored
				// at i + 1.
				m_txtNeckLevels[i].text = Instance.m_strLevel + " " + m_storeScreenScript.m_neckLevelNeeded[i + 1];
			}

			m_txtHairstyle.text = m_strHairstyle;
			m_txtEyewear.text = m_strEyewear;
			m_txtCostume.text = m_strCostume;
			m_txtRestore.text = m_strRestore;
			m_txtLoc1.text = m_strLoc1Title;
			m_txtLoc2.text = m_strLoc2Title;
			m_txtLoc3.text = m_strLoc3Title;
			m_txtLoc4.text = m_strLoc4Title;

			// Both of the last two location labels get the same placeholder text instead of a
			// title.
			m_txtLoc5.text = m_strUnderConstruction;
			m_txtLoc6.text = m_strUnderConstruction;
			m_txtRestorePurchase.text = m_strRestorePurchase;

			m_txtStarterPackBtn.text = m_strStarterPack;
			m_txtStarterPack.text = m_strStarterPack;
			// The count of ten and the surrounding symbols are fixed here, so only the word part
			// follows the language.
			m_txtBonusSpins.text = "(& 10 "+m_strBonusSpins+")";
			// The starter pack buy button uses the generic buy word rather than a text of its own.
			m_txtStarterPackBuy.text =m_strBuy;

			//CUSTOMISATION
			m_txtCustomHairFree.text = m_strFree;
			// All three free-item labels share one string, so the eyewear and costume labels
			// always read the same as the hair label.
			m_txtCustomEyeFree.text = m_strFree;
			m_txtCustomNeckFree.text = m_strFree;
		}
		else
		{
			// Outside the menu only this label is localized, so m_txtGameLost must be assigned in
			// non-menu scenes.
			m_txtGameLost.text = m_strGameLost;
		}		
	}

	/// <summary>
	/// Builds each path as language folder, then "/Menu/", then sprite name, and loads it from
	/// Resources. Resources.Load returns null when nothing exists at the path, which leaves the
	/// Image with no sprite, so every language folder needs all four sprites.
	/// </summary>
	public void SetImages()
	{
		// Runs only in the menu scene; other scenes keep whatever sprites their Images already
		// have.
		if (Application.loadedLevelName == "menu")
		{
			// For code 0 this path is "English/Menu/achievementsHeading".
			var path = GetLanguageString() + "/Menu/achievementsHeading";
			m_ImgAchievements.sprite = Resources.Load<Sprite>(path);
			// The path variable is reused and reassigned before each load.
			path = GetLanguageString() + "/Menu/loading";
			m_ImgLoading.sprite = Resources.Load<Sprite>(path);
			path = GetLanguageString() + "/Menu/placardTutorial";
			// Both tutorial placards load the same picture from one path.
			m_ImgPlacardTut1.sprite = Resources.Load<Sprite>(path);
			m_ImgPlacardTut2.sprite = Resources.Load<Sprite>(path);
			path = GetLanguageString() + "/Menu/wheelOspin";
			// Loaded last; if an earlier Image field is unassigned, the method stops there and
			// this wheel sprite is never loaded.
			m_ImgwheelOspin.sprite = Resources.Load<Sprite>(path);
		}
	}
}
