/*
 * Holds two prefab factories that several levels share. Each call builds fresh objects, so every
 * caller gets its own PlayerData or Loading prefab.
 */
using UnityEngine;

public static partial class Levels
{
	/// Prefab PlayerData: the points bar (PlayerData), CheckNylaStatus and a child PauseWindow.
	public static GameObject PlayerDataPrefab()
	{
		GameObject go = Engine.Prefab(Build.Obj("PlayerData"));
		Build.Add<PlayerData>(go, p =>
		{
			p.guiSkin = new GUISkin { name = "vippetsSkin" };
			p.guiSkinSmall = new GUISkin { name = "vippetsSkinSmall" };
			p.smallScreen = 800;
			p.puntosTexture = Build.Tex("puntos", 200, 50);
			p.backButton = Build.Tex("back", 100, 50);
			p.labelRect = new Rect(20, 15, 180, 30);
			p.buttonLabelRect = new Rect(30, 65, 80, 30);
		});
		Build.Add<CheckNylaStatus>(go);
		// The pause window is a child of PlayerData and starts with its button hidden.
		Build.Add<PauseWindow>(Build.Obj("PauseWindow", go), w =>
		{
			w.showButton = false;
			w.vGUISkin = new GUISkin { name = "vippetsSkin" };
			w.pauseWindowTexture = Build.Tex("pauseWindow", 400, 300);
			w.pauseButtonTexture = Build.Tex("pauseButton", 64, 64);
			w.pauseButtonMargin = 10;
			// The title and buttons are centred on the 400 × 300 window: 150 + 100 / 2 = 200 and
			// 100 + 200 / 2 = 200. The three buttons are spaced 60 apart.
			w.titleRect = new Rect(150, 20, 100, 30);
			w.continueRect = new Rect(100, 80, 200, 40);
			w.homeRect = new Rect(100, 140, 200, 40);
			w.saveAndExitRect = new Rect(100, 200, 200, 40);
		});
		return go;
	}

	/// Prefab Loading: the loading screen, with child renderers.
	public static GameObject LoadingPrefab()
	{
		GameObject go = Engine.Prefab(Build.Obj("Loading"));
		Build.Add<Loading>(go);
		Build.Add<Renderer>(Build.Obj("LoadingScreen", go));
		// The loading text sits 0.3 below the loading screen and 0.01 nearer on z.
		Build.Add<Renderer>(Build.Obj("LoadingText", go, 0, -0.3f, -0.01f));
		return go;
	}
}
