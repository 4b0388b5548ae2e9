/*
 * Draws a pause button and a pause panel, and pauses the game through Time.timeScale,
 * AudioListener.volume and an optional music object's audio. PauseMenu freezes time and sound and
 * swaps the button for the panel; Continue undoes both. GoHome and SaveAndExit send "SavePoints"
 * to the root object and save PlayerPrefs, then load the Home scene or quit. Loading hides the
 * button while a level loads.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class PauseWindow : MonoBehaviour
{
	public bool showButton;

	public bool showWindow;

	public GUISkin vGUISkin;

	public Texture2D pauseWindowTexture;

	public Texture2D pauseButtonTexture;

	public float pauseButtonMargin;

	private PlayerData playerData;

	private GameObject playerDataObj;

	private Rect pauseWindowRect;

	public Rect titleRect;

	public Rect continueRect;

	public Rect homeRect;

	public Rect saveAndExitRect;

	public GameObject musicObject;

	private Rect pauseButtonRect;

	public PauseWindow()
	{
		showButton = true;
	}

	public virtual void Start()
	{
		// The rects come from the screen size at Start and are not recomputed afterwards.
		pauseWindowRect = new Rect(Screen.width / 2 - pauseWindowTexture.width / 2, Screen.height / 2 - pauseWindowTexture.height / 2, pauseWindowTexture.width, pauseWindowTexture.height);
		pauseButtonRect = new Rect(Screen.width - pauseButtonTexture.width - pauseButtonMargin, 0f, pauseButtonTexture.width, pauseButtonTexture.height);
		playerDataObj = GameObject.Find("PlayerData");
		if (playerDataObj)
		{
			playerData = playerDataObj.GetComponent("PlayerData") as PlayerData;
		}
		// The object survives scene loads, and Start runs once per object, so the rects and
		// playerData lookup are not refreshed in later scenes.
		DontDestroyOnLoad(transform.gameObject);
	}

	public virtual void OnGUI()
	{
		GUI.skin = vGUISkin;
		GUI.depth = 1;
		if (showButton)
		{
			if (GUI.Button(pauseButtonRect, pauseButtonTexture))
			{
				PauseMenu();
			}
		}
		if (showWindow)
		{
			GUI.BeginGroup(pauseWindowRect);
			GUI.DrawTexture(new Rect(0f, 0f, pauseWindowTexture.width, pauseWindowTexture.height), pauseWindowTexture, ScaleMode.ScaleToFit, true, 0f);
			GUI.Label(titleRect, "PAUSED!");
			if (GUI.Button(continueRect, "CONTINUE"))
			{
				Continue();
			}
			if (GUI.Button(homeRect, "HOME"))
			{
				// GoHome must run as a coroutine because it waits a frame before loading.
				StartCoroutine_Auto(GoHome());
			}
			if (GUI.Button(saveAndExitRect, "SAVE & EXIT"))
			{
				SaveAndExit();
			}
			GUI.EndGroup();
		}
	}

	public virtual void Continue()
	{
		AudioListener.volume = 1;
		Time.timeScale = 1;
		print("continue");
		showWindow = false;
		showButton = true;
		ToggleMusic(true);
	}

	public virtual IEnumerator GoHome()
	{
		// Skipped if no "PlayerData" object existed when Start ran.
		if (playerData)
		{
			playerData.show = false;
		}
		// A null yield advances with frames, not scaled time, so it resumes even while
		// Time.timeScale is 0.
		yield return null;
		AudioListener.volume = 1;
		print("gohome");
		ToggleMusic(false);
		// timeScale is global and carries into the next scene, so it goes back to 1 before Home
		// loads.
		Time.timeScale = 1;
		showWindow = false;
		showButton = false;
		transform.root.gameObject.SendMessage("SavePoints");
		PlayerPrefs.Save();
		Application.LoadLevel("Home");
	}

	public virtual void SaveAndExit()
	{
		print("save");
		transform.root.gameObject.SendMessage("SavePoints");
		PlayerPrefs.Save();
		Application.Quit();
	}

	public virtual void PauseMenu()
	{
		AudioListener.volume = 0;
		// With timeScale 0, coroutines waiting on WaitForSeconds stall until Continue or GoHome
		// restores it.
		Time.timeScale = 0;
		showWindow = true;
		showButton = false;
		ToggleMusic(false);
	}

	public virtual void ToggleMusic(bool turn)
	{
		if (musicObject)
		{
			musicObject.audio.enabled = turn;
		}
	}

	public virtual void Main()
	{
	}
}
