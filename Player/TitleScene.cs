// The "title" scene (scenes.md §0.5, §1): TitleManager and its screens (TitleLogo, MainMenuMandara, CustomizeMain,
// NewCharacterSelect, ScoreBoard, TitleOption, TitleMainMenu), with the objects, children, prefabs and inspector
// values their scripts use. Art is blank: sprites carry only the alpha the scripts fade from.
using System;
using UnityEngine;

public static class TitleScene
{
	[Scene("title")]
	static void Title()
	{
		// Found by name: the sound player (TitleBase.Init, TitleDoor, NewCharacterSelect), the menu keys
		// (TitleBase.Init), the letter sprites (ScoreInfo). The Steam SDK's companion script and the lobby BGM.
		FxSoundPlayer sfx = Build.SoundPlayer();
		Top("UIController", typeof(UIKeyController));
		Top("SteamManager", typeof(SteamManager));
		BgmSoundPlayer lobbyBgm = Top("LobbyBGM", typeof(BgmSoundPlayer)).GetComponent<BgmSoundPlayer>();
		Build.TextGenerator();

		TitleManager manager = Top("TitleManager", typeof(TitleManager)).GetComponent<TitleManager>();

		// Background that scrolls up to y 4.11; the dark cover shown under the logo and behind the menus;
		// the black screen fade before a game scene loads.
		TitleBack background = Build.At(Top("TitleBack", typeof(TitleBack)).GetComponent<TitleBack>(), 0f, -4f);
		DirectionObject fadeOut = Build.Alpha(Build.Dir("FadeOut"), 1f);
		DirectionObject screenFadeOut = Build.Alpha(Build.Dir("ScreenFadeOut"), 0f);

		// The two sliding doors, closed (TitleDoor: left x -5.7 closed).
		TitleDoor door = Top("TitleDoor", typeof(TitleDoor)).GetComponent<TitleDoor>();
		Build.At(Build.Dir("leftBack"), -5.7f, 1.02f);
		Build.At(Build.Dir("rightBack"), 5.9f, 1.02f);

		CloudUI cloudUI = Top("CloudUI", typeof(CloudUI)).GetComponent<CloudUI>();
		foreach (string n in new[] { "lefttop", "leftbottom", "righttop", "rightbottom", "bottomCloud" })
			Build.Dir(n, cloudUI.transform);

		// Left (0) and right (1) decorations; they fade in, clouds and symbols slide in from the sides.
		NewMainUI mainUI = Top("NewMainUI", typeof(NewMainUI)).GetComponent<NewMainUI>();
		mainUI.m_flower = Build.Array(2, i => Hidden("flower" + i, mainUI.transform));
		mainUI.m_otherCloud = Build.Array(2, i => Hidden("otherCloud" + i, mainUI.transform));
		mainUI.m_cloud = Build.Array(2, i => Build.At(Hidden("cloud" + i, mainUI.transform), i == 0 ? -12f : 12f, 4.2f));
		mainUI.m_symbol = Build.Array(2, i => Build.At(Hidden("symbol" + i, mainUI.transform), i == 0 ? -12f : 12f, 0.63f));

		// Intro and "press any key".
		Hidden("logo", null);
		TitleLogo logo = Top("TitleLogo", typeof(TitleLogo)).GetComponent<TitleLogo>();
		logo.cloudUI = cloudUI;
		logo.m_door = door;
		logo.m_manager = manager;
		logo.m_fadeOut = fadeOut;
		logo.m_mainUI = mainUI;
		logo.m_title = Hidden("title", logo.transform);
		logo.m_circle = Hidden("circle", logo.transform);

		// Main menu: background rings "1".."7", level titles "Menu0".."Menu2", five spawned menu rings.
		GameObject mandaraObj = Top("MainMenuMandara", typeof(MainMenuMandara), typeof(SteamScript));
		MainMenuMandara mandara = mandaraObj.GetComponent<MainMenuMandara>();
		for (int i = 1; i <= 7; i++) Ring(i.ToString(), mandaraObj.transform, i % 2 == 0);
		for (int i = 0; i < 3; i++) Hidden("Menu" + i, mandaraObj.transform);
		mandara.m_menuMandaraObject = MandaraMenuPrefab();
		mandara.m_fadeOut = fadeOut;
		mandara.m_manager = manager;
		mandara.m_steam = mandaraObj.GetComponent<SteamScript>();

		// Customize (GAMEMODE 2): emblem rings "1".."8", six spawned menus, the step captions.
		GameObject customizeObj = Top("CustomizeMain", typeof(CustomizeMain));
		CustomizeMain customize = customizeObj.GetComponent<CustomizeMain>();
		for (int i = 1; i <= 8; i++) Ring(i.ToString(), customizeObj.transform, i % 2 == 0);
		customize.m_menuObject = CustomizeMenuPrefab();
		customize.m_manager = manager;
		customize.m_fadeOut = fadeOut;
		customize.m_titleBg = Hidden("customizeBack", customizeObj.transform);
		customize.m_soulColGauge = Hidden("soulColGauge", customizeObj.transform);
		customize.m_secondSoulCol = Hidden("secondSoulCol", customizeObj.transform);
		customize.m_lifeType = Hidden("lifeType", customizeObj.transform);

		// Character select. The pictures and names wait off screen and slide to the goals the script holds;
		// backdrops fade in; the arrows are shown by the script.
		GameObject selectObj = Top("NewCharacterSelect", typeof(NewCharacterSelect));
		NewCharacterSelect select = selectObj.GetComponent<NewCharacterSelect>();
		Transform st = selectObj.transform;
		select.m_manager = manager;
		select.m_mainUI = mainUI;
		select.m_door = door;
		select.m_background = background;
		select.m_kangrimPic = Build.At(Build.Dir("kangrimPic", st), -16f, -3.78f);
		select.m_kangrimBack = Hidden("kangrimBack", st);
		select.m_kangrimBase = Hidden("kangrimBase", st);
		select.m_kangrimNameHan = Build.At(Build.Dir("kangrimNameHan", st), 14f, 0.82f);
		select.m_kangrimNameEng = Build.At(Build.Dir("kangrimNameEng", st), 16f, -0.38f);
		select.m_girlePic = Build.At(Build.Dir("girlPic", st), 16f, -7.55f);
		select.m_girlBack = Hidden("girlBack", st);
		select.m_girlBase = Hidden("girlBase", st);
		select.m_girlNameHan = Build.At(Build.Dir("girlNameHan", st), -14f, 2.02f);
		select.m_girlNameEng = Build.At(Build.Dir("girlNameEng", st), -16f, -0.6f);
		select.m_arrowLeft = Build.Inactive(Build.At(Build.Dir("arrowLeft", st), -8f, 0f));
		select.m_arrowRight = Build.Inactive(Build.At(Build.Dir("arrowRight", st), 8f, 0f));
		select.m_screenFadeOut = screenFadeOut;
		select.m_bgm = lobbyBgm;

		// Ranking board: ScoreManager on its own object (GetComponent), ten spawned rows.
		GameObject boardObj = Top("ScoreBoard", typeof(ScoreBoard), typeof(ScoreManager));
		ScoreBoard board = boardObj.GetComponent<ScoreBoard>();
		board.m_scoreInfoObj = ScoreInfoPrefab();
		board.m_manager = manager;
		board.m_background = background;
		board.m_door = door;
		board.m_mainUI = mainUI;
		board.m_scoreBoardPic = Build.Array(9, i => Build.Inactive(Build.Sprite("boardPic" + i, boardObj.transform)));
		board.m_modePic = Build.Array(3, i => Build.Inactive(Build.Sprite("modePic" + i, boardObj.transform)));
		select.m_scoreManager = boardObj.GetComponent<ScoreManager>();

		// Options: captions and on/off texts fade in when the screen opens.
		GameObject optionObj = Top("TitleOption", typeof(TitleOption));
		TitleOption option = optionObj.GetComponent<TitleOption>();
		option.m_optionTitle = Hidden("optionTitle", optionObj.transform);
		option.m_bgm = Hidden("bgm", optionObj.transform);
		option.m_sfx = Hidden("sfx", optionObj.transform);
		option.m_bgmOn = Hidden("bgmOn", optionObj.transform);
		option.m_bgmOff = Hidden("bgmOff", optionObj.transform);
		option.m_sfxOn = Hidden("sfxOn", optionObj.transform);
		option.m_sfxOff = Hidden("sfxOff", optionObj.transform);
		option.m_door = door;
		option.m_manager = manager;
		option.m_lobbyBGM = lobbyBgm;
		option.m_sfxPlayer = sfx;

		// The older list menu: wired to the manager, selected only by TITLE_MAIN_MENU_BACK (never passed).
		GameObject listObj = Top("TitleMainMenu", typeof(TitleMainMenu));
		TitleMainMenu listMenu = listObj.GetComponent<TitleMainMenu>();
		listMenu.m_mainMenu = Build.Dir("mainMenu", listObj.transform);
		listMenu.m_gameStart = Build.At(Build.Dir("gameStart", listObj.transform), 0f, -1f);
		listMenu.m_option = Build.At(Build.Dir("option", listObj.transform), 0f, -2f);
		listMenu.m_quit = Build.At(Build.Dir("quit", listObj.transform), 0f, -3f);
		listMenu.m_checker = Build.At(Build.Dir("checker", listObj.transform), -2f, -1f);
		listMenu.m_door = door;
		listMenu.m_manager = manager;

		manager.m_cloudUI = cloudUI;
		manager.m_door = door;
		manager.m_logo = logo;
		manager.m_mainMenu = listMenu;
		manager.m_mainMandara = mandara;
		manager.m_customizeMenu = customize;
		manager.m_charSelectMenu = select;
		manager.m_scoreBoard = board;
		manager.m_option = option;
	}

	// One menu ring of the main menu: sub-rings "0".."5" and labels "Menu0".."Menu9" (0-3 main, 4-6 mode,
	// 7-9 difficulty), all labels off until SetMenuInfo shows one.
	static GameObject MandaraMenuPrefab()
	{
		GameObject prefab = Build.Prefab("MandaraMenu", typeof(DirectionObject), typeof(MandaraMenu));
		for (int i = 0; i <= 5; i++) Ring(i.ToString(), prefab.transform, i % 2 == 1);
		for (int i = 0; i < 10; i++) Build.Inactive(Build.Dir("Menu" + i, prefab.transform));
		return prefab;
	}

	// One customize menu item: labels "Menu0".."Menu5" (off until shown) and emblem layers "1".."7".
	static GameObject CustomizeMenuPrefab()
	{
		GameObject prefab = Build.Prefab("CustomizeMenu", typeof(DirectionObject), typeof(CustomizeMenu));
		for (int i = 0; i < 6; i++) Build.Inactive(Build.Dir("Menu" + i, prefab.transform));
		for (int i = 1; i <= 7; i++) Ring(i.ToString(), prefab.transform, i % 2 == 0);
		return prefab;
	}

	// One ranking row: the two hero icons, shown one at a time by SetRankInfo.
	static GameObject ScoreInfoPrefab()
	{
		GameObject prefab = Build.Prefab("ScoreInfo", typeof(ScoreInfo));
		prefab.GetComponent<ScoreInfo>().m_playerIcon = Build.Array(2, i => Build.Inactive(Build.Sprite("playerIcon" + i, prefab.transform)));
		return prefab;
	}

	// A spinning ring sprite, hidden until ShowMandara fades it in.
	static MandaraUnit Ring(string name, Transform parent, bool rotRight)
	{
		MandaraUnit unit = Hidden(name, parent).gameObject.AddComponent<MandaraUnit>();
		unit.m_isRotRight = rotRight;
		return unit;
	}

	// A sprite its script fades in from alpha 0.
	static DirectionObject Hidden(string name, Transform parent)
	{
		return Build.Alpha(Build.Dir(name, parent), 0f);
	}

	static GameObject Top(string name, params Type[] components)
	{
		return Build.Obj(name, (Transform)null, components);
	}
}
