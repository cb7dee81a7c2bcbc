// Plays the Unity editor's part for the three scenes: builds their objects from the real src/
// classes with the names and child paths that the scripts look up, wires the public fields as a
// scene file would, and registers the prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Snapshot of every static field in the game's assembly that is neither const nor readonly. It
	/// is taken on the first RestoreStatics call only, so each later start puts the fields back to
	/// those first values.
	/// </summary>
	static Dictionary<FieldInfo, object> s_statics;
	/// <summary>
	/// Field names collected by Hide while one scene is built. AutoWire creates the objects for
	/// these fields inactive, then clears the set.
	/// </summary>
	static HashSet<string> s_hidden = new HashSet<string>();

	/// <summary>
	/// A fresh start of the app: statics as at launch, prefs read from the file (none when null),
	/// then the scene built and its first frame run.
	/// </summary>
	public static void Start(string scene, string prefsFile)
	{
		// Statics go back first, so a new start does not inherit values that scripts changed in an
		// earlier run.
		RestoreStatics();
		Host.Reset();
		// The builder must be handed over before LoadScene at the end. Prefs, the resource root
		// and the prefabs are also set up before it, so they are ready when the scene's scripts
		// first run.
		Host.SceneBuilder = Build;
		PlayerPrefs.Open(prefsFile);
		Resources.Root = FindResources();
		RegisterPrefabs();
		Host.LoadScene(scene);
		Host.Frame();
	}

	static void RestoreStatics()
	{
		// Consts and readonly statics are skipped. Only fields that the scripts can assign are
		// snapshotted and restored.
		IEnumerable<FieldInfo> fields = typeof(Game).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		// Because of the null check the snapshot is never retaken. A second Start restores the
		// values seen at the very first call.
		if (s_statics == null)
			s_statics = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> pair in s_statics)
			pair.Key.SetValue(null, pair.Value);
	}

	static string FindResources()
	{
		// Walks up from the build output folder to the first ancestor holding both Resources and
		// src, and uses that folder's Resources.
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "Resources")) && Directory.Exists(Path.Combine(dir.FullName, "src")))
				return Path.Combine(dir.FullName, "Resources");
		// If no such folder exists, falls back to a relative path, which resolves against the
		// current directory.
		return "Resources";
	}

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "menu": BuildMenu(); break;
			case "game": BuildGame(); break;
			case "editor": BuildEditor(); break;
			// An unknown scene name throws here, before AutoWire runs.
			default: throw new ArgumentException("no scene " + scene);
		}
		// Wiring runs after the builder, so fields the builder set explicitly keep their values.
		// Only fields still left empty are filled.
		AutoWire();
	}

	// ---------------------------------------------------------------- helpers

	public static GameObject Make(string path, GameObject parent = null, bool active = true)
	{
		// Walks the path one segment at a time. A segment reuses the parent's existing child of
		// that name, or is created under it. With no parent the first segment always becomes a new
		// root and is never looked up.
		GameObject go = null;
		foreach (string part in path.Split('/'))
		{
			Transform existing = parent?.transform.Find(part);
			go = existing != null ? existing.gameObject : new GameObject(part);
			if (existing == null && parent != null)
				go.transform.SetParent(parent.transform);
			parent = go;
		}
		// Only the last object of the path gets the active flag. For example,
		// Make("btn_memento_1/coin", screen, false) reuses the button made just before, leaves it
		// as it was, and hides only coin.
		go.SetActive(active);
		return go;
	}

	static T Make<T>(string path, GameObject parent = null, bool active = true) where T : Component, new()
	{
		GameObject go = Make(path, parent, active);
		// An existing component of type T is reused, so calling this twice on one path returns the
		// same component rather than adding a second.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>
	/// Names from every Hide call of a build apply to any script field with that name, not only to
	/// the script set up next to the call.
	/// </summary>
	static void Hide(params string[] fieldNames) { s_hidden.UnionWith(fieldNames); }

	/// <summary>An objective panel with its reward stars and progress bar.</summary>
	static GameObject Objective(string name, GameObject parent)
	{
		// The reward paths share parents through Make's reuse. For example, reward_2_1_filled and
		// reward_2_2_filled both end up under a single reward_2.
		GameObject go = Make(name, parent, false);
		foreach (string reward in new[] { "reward_1/reward_1_filled", "reward_2/reward_2_1_filled", "reward_2/reward_2_2_filled",
			"reward_3/reward_3_1_filled", "reward_3/reward_3_2_filled", "reward_3/reward_3_3_filled" })
			Make(reward, go, false);
		// The progress filler starts empty and active inside the hidden panel.
		Make<Image>("progress_bar/filler", go).fillAmount = 0f;
		return go;
	}

	static Button Btn(string name, GameObject parent, bool active = true) { return Make<Button>(name, parent, active); }

	/// <summary>
	/// Fills each public reference of a src/ script that the builder left empty: a script of the
	/// scene by type, else a child object named after the field (hidden where the scene starts it
	/// hidden), with the component the field's type asks for.
	/// </summary>
	static void AutoWire()
	{
		// Works on copies because Create adds objects and components while wiring. Objects created
		// here are not in the copy, so their own fields are not wired.
		foreach (GameObject go in Host.Objects.ToList())
			foreach (Component c in go.components.ToList())
				if (c.GetType().Assembly == typeof(Game).Assembly)
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						Wire(c, f);
		// Cleared so the next Build starts with no hidden names.
		s_hidden.Clear();
	}

	static void Wire(Component owner, FieldInfo f)
	{
		Type t = f.FieldType;
		object value = f.GetValue(owner);
		// Only a non-null array has its empty slots filled, named field_0, field_1 and so on. A
		// null array stays null, because its length is unknown.
		if (t.IsArray && value is Array array)
		{
			for (int i = 0; i < array.Length; i++)
				if (array.GetValue(i) == null)
					array.SetValue(Create(t.GetElementType(), f.Name + "_" + i, f.Name, owner), i);
		}
		else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && value == null)
		{
			// A null List field gets four elements, field_0 to field_3. A list that already
			// exists, even an empty one such as Game's initialised lists, is left alone.
			IList list = (IList)Activator.CreateInstance(t);
			for (int i = 0; i < 4; i++)
				list.Add(Create(t.GetGenericArguments()[0], f.Name + "_" + i, f.Name, owner));
			f.SetValue(owner, list);
		}
		else if (value == null && typeof(UnityEngine.Object).IsAssignableFrom(t))
		{
			// A single Unity-object reference that is still null is created or looked up.
			f.SetValue(owner, Create(t, f.Name, f.Name, owner));
		}
	}

	static object Create(Type t, string name, string field, Component owner)
	{
		// Game scripts are never created. They are looked up anywhere in the scene by type, and
		// the result is null when none exists.
		if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(Game).Assembly)
			return FindComponent(t);
		// Asset types that need no scene object are made standalone and named after the field.
		if (t == typeof(AudioClip))
			return new AudioClip { name = name };
		if (t == typeof(GUISkin))
			return new GUISkin { name = name };
		// Any other non-component type yields null, so the field stays empty.
		if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
			return null;
		// The child is named after the field, or after the slot for arrays and lists. The hidden
		// check uses the field name, so a hidden array hides all its slots.
		GameObject go = Make(name, owner.gameObject, !s_hidden.Contains(field));
		if (t == typeof(GameObject))
			return go;
		// A GameObject field gets the bare object. A component field gets an existing component of
		// that type, or a newly added one.
		return go.GetComponent(t) ?? go.AddComponent(t);
	}

	static object GetComponent(this GameObject go, Type t)
	{
		// Matches subclasses through IsInstanceOfType and returns the first match in component
		// order, or null.
		return go.components.FirstOrDefault(t.IsInstanceOfType);
	}

	public static Component FindComponent(Type t)
	{
		// Inactive objects are searched too. The first object holding such a component wins.
		return Host.Objects.Select(go => (Component)go.GetComponent(t)).FirstOrDefault(c => c != null);
	}

	public static T Find<T>() where T : Component { return (T)FindComponent(typeof(T)); }

	// ---------------------------------------------------------------- prefabs

	static void RegisterPrefabs()
	{
		// These effect prefabs are empty objects named fx.
		foreach (string fx in new[] { "LevelUnlockFx", "LocationUnlockFx", "BatteryDischargeFx", "Prefabs/Tutorial/Prequel/tut_hand_pointer" })
			Resources.RegisterPrefab(fx, () => new GameObject("fx"));
		foreach (string color in new[] { "red", "blue" })
			Resources.RegisterPrefab("Prefabs/Node/node_dir_" + color, () => Make<SpriteRenderer>("marker").gameObject);
		// Registers eight paths, for example Prefabs/Location_3/blocker_4.
		for (int location = 1; location <= 4; location++)
			foreach (string blocker in new[] { "blocker_2", "blocker_4" })
				Resources.RegisterPrefab("Prefabs/Location_" + location + "/" + blocker, () => Make<SpriteRenderer>("blocker").gameObject);
		foreach (string box in new[] { "tut_region_box_ver", "tut_region_box_hor" })
			Resources.RegisterPrefab("Prefabs/Tutorial/Prequel/" + box, () =>
			{
				// The region box starts inactive, with an Animator and a text child.
				GameObject go = Make("box", null, false);
				go.AddComponent<Animator>();
				Make<SpriteRenderer>("text", go);
				return go;
			});
		foreach (string tut in new[] { "tut_insulator", "tut_battery_volts", "tut_conductor_single", "tut_semiconductor", "tut_lone_charge", "tut_cage" })
			Resources.RegisterPrefab("Prefabs/Tutorial/Levels/" + tut, () =>
			{
				// Level tutorials start active, with an Animator, a title Text under Canvas, and
				// an OK object.
				GameObject go = Make("tut");
				go.AddComponent<Animator>();
				Make<Text>("Canvas/txtTitle", go);
				Make("tut_btn_ok", go);
				return go;
			});
	}

	// ---------------------------------------------------------------- menu

	static void BuildMenu()
	{
		// Manager scripts sit on root objects, where AutoWire's lookup by type finds them for
		// other scripts' fields.
		Make<GameProgress>("GameProgress");
		Make<InternetChecker>("InternetChecker");
		Make<AudioManagerMenu>("AudioManagerMenu");
		StoreScreen store = Make<StoreScreen>("StoreScreen");
		UnlockManager unlock = Make<UnlockManager>("UnlockManager");
		Make<LocalisationManager>("LocalisationManager");

		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<GraphicRaycaster>();

		// The location map with a lock per location, and the level map: 4 locations of 15 levels.
		GameObject locationSelection = Make("LocationSelection", canvas);
		// Only locations 2 to 4 get a lock; location 1 has none.
		for (int l = 2; l <= 4; l++)
			Make("content/location_" + l + "/lock", locationSelection);
		// The level map and each location page start hidden. Each page's content holds 15 numbered
		// buttons, all non-interactable.
		GameObject levelSelection = Make("LevelSelection", canvas, false);
		GameObject[] locations = new GameObject[4];
		GameObject[] contents = new GameObject[4];
		for (int l = 1; l <= 4; l++)
		{
			locations[l - 1] = Make("levels_location_" + l, levelSelection, false);
			contents[l - 1] = Make("content_location_" + l, locations[l - 1]);
			for (int i = 1; i <= 15; i++)
				LevelButton(i.ToString(), contents[l - 1]);
		}
		// The two tutorial buttons come after the numbered ones in location 1. Only a_1 is
		// interactable.
		GameObject firstTutorialLevel = LevelButton("a_1", contents[0], true);
		GameObject tutorialLevel = LevelButton("b_1", contents[0]);
		unlock.m_locationSelection = locationSelection;
		// UnlockManager gets the grey thread Image that LevelButton created under a_1.
		unlock.m_threadImage_A1 = firstTutorialLevel.transform.Find("thread").GetComponent<Image>();
		unlock.m_levelSelection = levelSelection;

		// Red main is (-200, 0, 0), its location place is (-200, 600, 0) and its store place is
		// (-200, -400, 0).
		ChargeMenu red = MenuCharge("ChargeRed", new Vector3(-200f, 0f, 0f));
		ChargeMenu blue = MenuCharge("ChargeBlue", new Vector3(200f, 0f, 0f));
		GameObject bg = Make("BG", canvas);
		// One hidden white screen is shared by SpinsManager, MementoManager and the Whitescreen
		// script.
		GameObject whitescreen = Make("Whitescreen", canvas, false);
		GameObject starterPackButton = Make("btnStarterPack", canvas);
		GameObject starterPackPopup = Make("StarterPackPopup", canvas, false);

		Menu menu = Make<Menu>("Menu");
		menu.m_canvas = canvas.GetComponent<Canvas>();
		menu.m_levelSelection = levelSelection;
		menu.m_location1 = locations[0];
		menu.m_location2 = locations[1];
		menu.m_location3 = locations[2];
		menu.m_location4 = locations[3];
		menu.m_levelContent_GO = contents;
		menu.m_level_A1_GO = firstTutorialLevel;
		menu.m_level_B1_GO = tutorialLevel;
		// b_1 fills both tutorial fields.
		menu.m_levTut2_GO = tutorialLevel;
		menu.m_achievements_GO = Make("Achievements", canvas);
		Make<Text>("stars/Text", menu.m_achievements_GO);
		Make<Text>("trophy/Text", menu.m_achievements_GO);
		menu.m_objectiveSelection = Make("ObjectiveSelection", canvas, false);
		menu.m_objectiveGeneral = Objective("objective_general", menu.m_objectiveSelection);
		menu.m_objectiveColored = Objective("objective_colored", menu.m_objectiveSelection);
		menu.m_objectiveTimer = Objective("objective_timer", menu.m_objectiveSelection);
		menu.m_btnColored = Btn("btnColored", menu.m_objectiveSelection).gameObject;
		menu.m_btnTimer = Btn("btnTimer", menu.m_objectiveSelection).gameObject;
		menu.m_redChargeScript = red;
		menu.m_blueChargeScript = blue;
		menu.m_BG_GO = bg;
		menu.m_btnStarterPack_GO = starterPackButton;
		menu.m_starterPackPopup_GO = starterPackPopup;
		// Any script field with one of these names is created inactive by AutoWire.
		Hide("m_resetSuccess_GO", "m_store_GO", "m_monet_GO", "m_loading", "m_loadingTips", "m_starObjectives_fx", "m_locUI_FX_GO", "m_listFlags",
			"m_audioRedline", "m_musicRedline", "m_catGeneral_GO", "m_catColored_GO", "m_catTimer_GO", "m_loc_dot");

		store.m_redCharge_GO = red.gameObject;
		store.m_blueCharge_GO = blue.gameObject;
		store.m_redChargeScript = red;
		store.m_blueChargeScript = blue;

		SpinsManager spins = Make<SpinsManager>("SpinsManager");
		spins.m_whitescreen_GO = whitescreen;
		spins.m_BG_GO = bg;
		Hide("m_spinWheelScreen_GO", "m_fxCharge1_GO", "m_fxHelp_GO", "m_fxSpins1_GO", "m_fxSpins2_GO", "m_fxNoReward_GO", "m_textTImeLeft", "m_exclaim_GO");

		MementoManager memento = Make<MementoManager>("MementoManager");
		memento.m_whitescreen_GO = whitescreen;
		memento.m_BG_GO = bg;
		memento.m_mementoScreen_GO = Make("MementoScreen", canvas, false);
		for (int i = 1; i <= 10; i++)
		{
			Make<Image>("btn_memento_" + i, memento.m_mementoScreen_GO);
			// Reuses the button made on the line above and adds a hidden coin under it.
			Make("btn_memento_" + i + "/coin", memento.m_mementoScreen_GO, false);
		}
		memento.m_mementoFull_GO = Make<Image>("MementoFull", canvas, false).gameObject;
		memento.m_mementoFull_GO.AddComponent<Animator>();

		// Whitescreen is added before WhitescreenClip, because the clip's coroutine, started in
		// OnEnable, fetches Whitescreen from the same object.
		Whitescreen white = whitescreen.AddComponent<Whitescreen>();
		white.m_whitescreen_GO = whitescreen;
		white.m_chargeRed_GO = red.gameObject;
		white.m_chargeBlue_GO = blue.gameObject;
		whitescreen.AddComponent<WhitescreenClip>();

		Make<PopupWindow>("PopupWindow");
		Hide("m_popup_GO", "m_yes_GO", "m_no_GO", "m_text_GO", "m_tutor_GO", "m_addCoins_GO");

		IAP iap = Make<IAP>("IAP");
		// IAP shares Menu's starter pack button and popup objects.
		iap.m_btnStarterPack_GO = starterPackButton;
		iap.m_starterPackPage_GO = starterPackPopup;
		Hide("m_monetHints_GO", "m_monetCharge_GO", "m_monetNoAds_GO", "m_txtAlreadyBoughtNoAds");

		Make<Tips>("Tips");
	}

	/// <summary>A level button, locked until UnlockManager opens it (the first tutorial is always open).</summary>
	static GameObject LevelButton(string name, GameObject content, bool open = false)
	{
		// The interactable flag carries the lock. The trophy and the three progress ticks start
		// hidden.
		Button button = Btn(name, content);
		button.interactable = open;
		GameObject go = button.gameObject;
		Make<Image>("thread", go).color = Color.grey;
		Make("trophy", go, false);
		for (int i = 1; i <= 3; i++)
			Make("progress/progress_" + i + "_tick", go, false);
		return go;
	}

	static ChargeMenu MenuCharge(string name, Vector3 mainPos)
	{
		ChargeMenu charge = Make<ChargeMenu>(name);
		charge.transform.localPosition = mainPos;
		charge.m_mainPos = mainPos;
		// Location and store places are the main place moved 600 up and 400 down.
		charge.m_locationPos = mainPos + new Vector3(0f, 600f, 0f);
		charge.m_storePos = mainPos + new Vector3(0f, -400f, 0f);
		return charge;
	}

	// ---------------------------------------------------------------- game

	static void BuildGame()
	{
		Make<GameProgress>("GameProgress");
		Make<InternetChecker>("InternetChecker");
		Make<AudioManagerIngame>("AudioManagerIngame");
		Make<LocalisationManager>("LocalisationManager");
		Make<Camera>("Main Camera");

		Game game = Make<Game>("Game");
		// The grid origin must be set before BoardPiece places pieces. For example, the red
		// charge's cell (4, 0) maps to (-3, 0, 0).
		game.m_gridOrigin = new Vector3(-3f, 4f, 0f);

		// The chain red -> node -> bulb -> node -> blue, on a 7 x 9 grid.
		Charge red = BoardPiece<Charge>("ChargeRed", game, 4, 0);
		Node node1 = BoardPiece<Node>("Node1", game, 2, 1);
		Node bulb = BoardPiece<Node>("Bulb", game, 2, 3);
		Node node2 = BoardPiece<Node>("Node2", game, 2, 5);
		Charge blue = BoardPiece<Charge>("ChargeBlue", game, 4, 6);
		// Each piece anchors the next, so SetStringColors draws four links; blue is the end and
		// has no anchor. Red at (-3, 0) to Node1 at (-2, 2) is about 2.24 long, which is green.
		red.m_anchorGO = node1.gameObject;
		node1.m_anchorGO = bulb.gameObject;
		bulb.m_anchorGO = node2.gameObject;
		node2.m_anchorGO = blue.gameObject;
		// The bulb is dimmed to alpha 0.3 until Game.RestoreBulbOpacity sets it back to 1.
		bulb.gameObject.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
		game.m_redChargeScript = red;
		game.m_blueChargeScript = blue;
		game.m_listCharge = new List<GameObject> { red.gameObject, blue.gameObject };
		game.m_listNode = new List<GameObject> { node1.gameObject, bulb.gameObject, node2.gameObject };
		game.m_bulbNodeGO = bulb.gameObject;
		// Game.Start calls SpawnBattery through each entry, so each object needs the Battery that
		// BatteryPiece adds.
		game.m_listBattery = new List<GameObject> { BatteryPiece("Battery1", 1, 3, new Vector3(-2f, 0f, 0f)), BatteryPiece("Battery2", 2, 2, new Vector3(2f, 0f, 0f)),
			BatteryPiece("Battery3", 2, -1, new Vector3(0f, -2f, 0f)) };

		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<GraphicRaycaster>();
		Button charger = Btn("charger", canvas, false);
		Make<Text>("charger/Text", canvas);
		Make<Text>("timer/Text", canvas);
		// Make activates only the last segment, so the timer parent must be hidden here.
		canvas.transform.Find("timer").gameObject.SetActive(false);
		Button hints = Btn("hints", canvas);
		hints.gameObject.AddComponent<Animator>();
		Make<Text>("hints/Text", canvas);

		MenuIngame menu = Make<MenuIngame>("MenuIngame");
		menu.m_canvas = canvas;
		menu.m_hints_GO = hints.gameObject;
		menu.m_chargerText = canvas.transform.Find("charger/Text").GetComponent<Text>();
		GameObject scoreboard = Make("Scoreboard", canvas);
		menu.m_objectiveGeneral = Objective("objective_general", scoreboard);
		menu.m_objectiveColored = Objective("objective_colored", scoreboard);
		menu.m_objectiveTimer = Objective("objective_timer", scoreboard);
		menu.m_btnObjectiveColored = Btn("btnObjectiveColored", scoreboard).gameObject;
		menu.m_btnObjectiveTimer = Btn("btnObjectiveTimer", scoreboard).gameObject;
		// Both objective-mode buttons start locked.
		menu.m_btnObjectiveColored.GetComponent<Button>().interactable = false;
		menu.m_btnObjectiveTimer.GetComponent<Button>().interactable = false;
		// These fields are set by name. Each gets a hidden Animator child under the scoreboard.
		foreach (string hud in new[] { "m_starsCoins_1", "m_starsCoins_2", "m_starsCoins_3", "m_trophy_anim" })
			typeof(MenuIngame).GetField(hud).SetValue(menu, Make<Animator>(hud, scoreboard, false).gameObject);
		for (int i = 1; i <= 3; i++)
			typeof(MenuIngame).GetField("m_hudStar" + i + "_GO").SetValue(menu, Make<Image>("hudStar" + i, canvas, false).gameObject);
		menu.m_gameLost = Make<Image>("GameLost", scoreboard, false).gameObject;
		menu.m_videoMsgTxt_GO = Make<Text>("videoMsg", canvas, false).gameObject;
		menu.m_videoMsg2Txt_GO = Make<Text>("videoMsg2", canvas, false).gameObject;
		menu.m_videoMsg3Txt_GO = Make<Text>("videoMsg3", canvas, false).gameObject;
		Hide("m_gameEnd", "m_partyPaperFX_GO", "m_modeUnlock_Colored_GO", "m_modeUnlock_Timer_GO", "m_starFxAchiev_GO", "m_coinFxAchiev_GO",
			"m_rateGame_GO", "m_rateNoNetwork_GO", "m_videoCharge_GO", "m_videoHint_GO", "m_videoContinue_GO", "m_starsHud_GO",
			"m_audioRedline", "m_musicRedline", "m_catGeneral_GO", "m_catColored_GO", "m_catTimer_GO", "m_btnPlay", "m_btnReplay", "m_gameTitle_GO", "m_pause");
		game.m_menuIngameScript = menu;

		// Game.Start calls CheckTutorialLevel and RecordGame, so the tutorial manager and the
		// recorder must be set before the first frame.
		TutorialManager tutorial = Make<TutorialManager>("TutorialManager");
		tutorial.m_chargerBtn = charger;
		game.m_tutorialManager = tutorial;
		Hide("m_tutFullscreen_GO");

		game.m_gameRecorder = Make<GameRecorder>("GameRecorder");
		Make<BatteryBlinker>("BatteryBlinker");
		SpriteRenderer pulsar = Make<SpriteRenderer>("Pulsar");
		pulsar.enabled = false;
		pulsar.gameObject.AddComponent<Pulsar>();
		foreach (bool arrow in new[] { true, false })
		{
			// Two pulses, one with an arrow and one without. Both have color 1 and a disabled
			// sprite.
			Pulsar2 pulse = Make<Pulsar2>(arrow ? "Pulsar2Arrow" : "Pulsar2");
			pulse.gameObject.AddComponent<SpriteRenderer>().enabled = false;
			pulse.m_bArrow = arrow;
			pulse.m_color = 1;
		}
		Make<IAP>("IAP");
	}

	static T BoardPiece<T>(string name, Game game, int row, int col) where T : Component, new()
	{
		T piece = Make<T>(name);
		// Placed through Game's grid, so it uses the origin set earlier.
		piece.transform.position = game.GetPosFromRowCol(row, col);
		// Only charges store their cell. Charge.PlaceOnCell later moves the charge back there from
		// those fields.
		if (piece is Charge charge)
		{
			charge.m_row = row;
			charge.m_col = col;
		}
		// Game.SetStringColor skips any piece that has no LineRenderer.
		piece.gameObject.AddComponent<LineRenderer>();
		return piece;
	}

	/// <summary>A battery with its animator, collider, six volt slots and start and glow effects.</summary>
	public static GameObject BatteryPiece(string name, int color, int volts, Vector3 position)
	{
		GameObject go = Make(name);
		go.transform.position = position;
		go.AddComponent<SpriteRenderer>().enabled = false;
		go.AddComponent<BoxCollider2D>();
		Make<Animator>("anim", go);
		Battery battery = go.AddComponent<Battery>();
		battery.m_color = color;
		battery.m_volts = volts;
		// The volts object starts hidden, holding six hidden slots named 1 to 6.
		battery.m_voltsGO = Make("volts", go, false);
		for (int i = 1; i <= 6; i++)
			Make(i.ToString(), battery.m_voltsGO, false);
		battery.m_startFX_GO = Make<ParticleSystem>("startFX", go, false).gameObject;
		battery.m_glowFX_GO = Make<ParticleSystem>("glowFX", go, false).gameObject;
		return go;
	}

	// ---------------------------------------------------------------- editor

	static void BuildEditor()
	{
		Make<EditorTool>("EditorTool");
		Make<InsStaticEditor>("InsStatic");
		// InsVary and SemiTrans get LineRenderers; the other editors get none.
		Make<InsVaryEditor>("InsVary").gameObject.AddComponent<LineRenderer>();
		Make<LoneStaticEditor>("LoneStatic");
		Make<LoneVaryEditor>("LoneVary");
		Make<SemiBodyEditor>("SemiBody");
		Make<SemiFillerEditor>("SemiFiller");
		Make<SemiSingleEditor>("SemiSingle");
		Make<SemiTransEditor>("SemiTrans").gameObject.AddComponent<LineRenderer>();
		GameObject anchor = Make("Anchor");
		// The node's anchor sits 3 units right of the origin. Its red cell is (0, 1) and its blue
		// cell is (1, 0).
		anchor.transform.position = new Vector3(3f, 0f, 0f);
		NodeEditor node = Make<NodeEditor>("Node");
		node.gameObject.AddComponent<LineRenderer>();
		node.m_anchorGO = anchor;
		node.m_redRow = 0;
		node.m_redCol = 1;
		node.m_blueRow = 1;
		node.m_blueCol = 0;
		BatteryPiece("Battery", 1, 3, Vector3.zero);
		Make<DemoScript>("DemoScript");
		GameObject particles = Make("Particles");
		particles.AddComponent<ParticleSystem>();
		// Renderer is added so the show command reports its sorting layer.
		particles.AddComponent<Renderer>();
		particles.AddComponent<ParticleSortLayer>();
	}
}
