/*
 * Builds the start menu. It adds the camera, Languages and ScreenPrints, then five GUI components,
 * each on its own object. StartMenu gets its textures and rects in a 1024 × 768 design space,
 * along with the loading and PlayerData prefabs. The message, players, instructions and confirm
 * windows share one skin object, and the instructions window also gets a small skin of its own.
 */
using UnityEngine;

public static partial class Levels
{
	/// The start menu: name field, GO, players, links and instructions, with its message, players and confirm windows.
	public static void Home()
	{
		Build.MainCamera(new Vector3(0, 1, -10), new Vector3(0, 1, 0));
		Build.Add<Languages>(Build.Obj("Languages"));
		Build.ScreenPrints();
		// This single skin instance goes to StartMenu and all four windows, so a change to it
		// reaches every one of them.
		GUISkin skin = new GUISkin { name = "vippetsSkin" };
		Build.Add<StartMenu>(Build.Obj("StartMenu"), m =>
		{
			// The rects below are laid out in this 1024 × 768 design space.
			m.designScreenWidth = 1024;
			m.designScreenHeight = 768;
			m.mediumScreen = 800;
			m.bigScreen = 1280;
			m.vGUISkin = skin;
			m.playersMenuTexture = Build.Tex("playersButton", 150, 60);
			m.goTexture = Build.Tex("goButton", 150, 80);
			m.optionsTexture = Build.Tex("optionsButton", 150, 60);
			m.creditsTexture = Build.Tex("creditsButton", 150, 60);
			m.zalveroTexture = Build.Tex("publisherLogo", 200, 80);
			m.vippetsTexture = Build.Tex("petsLogo", 400, 200);
			m.slotsBusyTexture = Build.Tex("slotsBusy", 500, 250);
			m.youtubeTexture = Build.Tex("videoButton", 64, 64);
			m.facebookTexture = Build.Tex("socialButton", 64, 64);
			m.instructionsButtonTexture = Build.Tex("instructionsButton", 120, 60);
			// The group is centred on the design width: 312 + 400 / 2 = 512 = 1024 / 2.
			m.OriginalGroupRect = new Rect(312, 300, 400, 320);
			m.OriginalPlayerNameRect = new Rect(50, 20, 300, 50);
			// Go, Players, Options and Credits each use x = 125 with a width of 150, which centres
			// them on a 400-wide span: 125 + 75 = 200.
			m.OriginalGoRect = new Rect(125, 100, 150, 80);
			m.OriginalPlayersRect = new Rect(125, 200, 150, 60);
			m.OriginalOptionsRect = new Rect(125, 270, 150, 60);
			m.OriginalCreditsRect = new Rect(125, 340, 150, 60);
			// The logo rect matches its texture's 200 × 80 size and sits 10 pixels from the
			// corner.
			m.OriginalZALVERORect = new Rect(10, 10, 200, 80);
			// Centred like the group: 312 + 400 / 2 = 512.
			m.OriginalVippetsRect = new Rect(312, 60, 400, 200);
			// Centred on the whole design screen: 262 + 500 / 2 = 512 across and 259 + 250 / 2 =
			// 384 = 768 / 2 down, and its 500 × 250 size matches the slotsBusy texture.
			m.insertNameWindowRect = new Rect(262, 259, 500, 250);
			m.loadingPrefab = LoadingPrefab();
			// PlayerDataPrefab builds the points bar with its pause window, which StartMenu
			// receives from here.
			m.playerDataPrefab = PlayerDataPrefab();
		});
		Build.Add<SelectPlayerWindow>(Build.Obj("SelectPlayerWindow"), w =>
		{
			w.vGUISkin = skin;
			w.xButtonSize = 50;
			w.margeSombra = 20;
			w.selectPlayerTexture = Build.Tex("selectPlayer", 600, 400);
		});
		Build.Add<MessageWindow>(Build.Obj("MessageWindow"), w =>
		{
			w.skin = skin;
			w.texture = Build.Tex("messageWindow", 500, 250);
			w.letterSize = 12;
		});
		Build.Add<InstructionsWindow>(Build.Obj("InstructionsWindow"), w =>
		{
			w.vGUISkin = skin;
			w.smallSkin = new GUISkin { name = "vippetsSkinSmall" };
			w.mediumScreen = 800;
			w.bigScreen = 1280;
			w.designScreenWidth = 1024;
			w.designScreenHeight = 768;
			w.instructionsHeight = 720;
			w.instructionsMargins = 20;
			w.parrafoHeight = 40;
			w.scrollSpeed = 5;
			// The paragraph rects start 20 in from the left, matching instructionsMargins. The
			// full-width ones end at 20 + 984 = 1004, leaving the same 20 on the right of 1024.
			w.parrafoARect = new Rect(20, 0, 984, 80);
			w.parrafoBRect = new Rect(20, 0, 984, 120);
			// Paragraph C is half of that full width: 492.
			w.parrafoCRect = new Rect(20, 0, 492, 160);
			w.parrafoDRect = new Rect(20, 0, 512, 320);
			w.parrafoERect = new Rect(20, 0, 984, 80);
			w.fondoTexture = Build.Tex("instructionsBackground", 1024, 768);
			w.playerNameTexture = Build.Tex("playerNameShot", 300, 100);
			w.selectPlayerTexture = Build.Tex("selectPlayerShot", 600, 400);
			w.playTexture = Build.Tex("playIcon", 200, 200);
			w.eatTexture = Build.Tex("eatIcon", 200, 200);
			w.combTexture = Build.Tex("combIcon", 200, 200);
			w.sleepTexture = Build.Tex("sleepIcon", 200, 200);
			w.pauseButtonTexture = Build.Tex("pauseButtonShot", 64, 64);
			w.optionsWindowTexture = Build.Tex("pauseWindowShot", 400, 300);
			w.mansionTexture = Build.Tex("mansionButton", 100, 100);
			w.studioTexture = Build.Tex("studioButton", 100, 100);
			w.stylingTexture = Build.Tex("stylingButton", 100, 100);
			w.vippetSelectionTexture = Build.Tex("selectionShot", 400, 300);
			w.btnBackTexture = Build.Tex("backButton", 150, 50);
			w.fletxaEsTexture = Build.Tex("arrow", 80, 60);
			w.ARTexture = Build.Tex("arShot", 500, 400);
			w.peluScreenTexture = Build.Tex("salonShot", 400, 300);
		});
		Build.Add<AreYouSureWindow>(Build.Obj("AreYouSureWindow"), w =>
		{
			w.skin = skin;
			w.areYouSureTexture = Build.Tex("areYouSure", 500, 250);
			w.letterSize = 20;
			// Yes and No sit inside the 500 × 250 texture with matching 80-pixel side margins: 80
			// + 140 = 220 for Yes, and 280 + 140 = 420, which leaves 500 − 420 = 80 for No.
			w.yesRect = new Rect(80, 150, 140, 60);
			w.noRect = new Rect(280, 150, 140, 60);
		});
	}
}
