/*
 * Shows a three-slot player picker as an IMGUI window centred on screen, where each slot has a
 * select button and a delete button. Start looks up the start menu and the confirm dialog,
 * restores the last player from PlayerPrefs and fills the three slot names, with empty slots
 * showing "NEW PLAYER". Selecting a slot copies its index and name into the start menu and player
 * data, then closes the window. Deleting hides this window and opens the confirm dialog with this
 * object as invoker. Confirm then removes that slot's keys and reloads the names, while Cancel
 * only shows this window again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectPlayerWindow : MonoBehaviour{
	public bool show;
	public GUISkin vGUISkin;
	public bool GUIEnabled = true;
	public float xButtonSize = 50;
	public float margeSombra = 20;
	public Texture2D selectPlayerTexture;
	
	private Rect selectPlayerGroupRect;
	private Rect closeButtonRect;
	private Rect deletePlayerOneRect;
	private Rect deletePlayerTwoRect;
	private Rect deletePlayerThreeRect;
	private Rect selectPlayerOneBtnRect;
	private Rect selectPlayerTwoBtnRect;
	private Rect selectPlayerThreeBtnRect;
	private Rect labelPlayerOneRect;
	private Rect labelPlayerTwoRect;
	private Rect labelPlayerThreeRect;
	
	private int playerNumToDelete;
	private string playerNameToDelete;
	
	public string playerOneName;	
	public string playerTwoName;
	public string playerThreeName;
	
	public int numPlayer;
	public string playerName;

	public StartMenu startMenu;
	public AreYouSureWindow areYouSureWindow;
	public PlayerData playerData;
	
	// Use this for initialization
	IEnumerator Start () {
		// Lookups run only after a 0.25 s delay, so startMenu and areYouSureWindow are unset for
		// the first frames. CheckLoad must come after startMenu is found because it writes into
		// it.
		yield return new WaitForSeconds(0.25f);
		startMenu =  GameObject.Find("StartMenu").GetComponent("StartMenu") as StartMenu;
		areYouSureWindow = GameObject.Find("AreYouSureWindow").GetComponent("AreYouSureWindow") as AreYouSureWindow;
		
		CheckLoad();
		LoadPlayers();
		
		// playerData is found last, after the slot names load; SelectPlayer calls into it.
		playerData = GameObject.Find("PlayerData").GetComponent(typeof(PlayerData)) as PlayerData;
	}
	
    void OnGUI(){
        if(show){
			GUI.skin = vGUISkin;
			GUI.enabled = GUIEnabled;
			GUI.depth = 2;
			
			// Centres the group on screen. For example, a 1024x768 screen and an 800x600 texture
			// give a group at (112, 84). All rects below are relative to this group once
			// BeginGroup runs.
			selectPlayerGroupRect = new Rect((Screen.width/2)-(selectPlayerTexture.width/2), (Screen.height/2)-(selectPlayerTexture.height/2), selectPlayerTexture.width, selectPlayerTexture.height);
			// With an 800-wide texture and xButtonSize 50, the close button sits at x 700. The
			// delete buttons sit 10 px left of it, in rows 65 px apart at y 140, 205 and 270.
			closeButtonRect = new Rect(selectPlayerGroupRect.width-(xButtonSize*2), 40, xButtonSize, xButtonSize);
			deletePlayerOneRect = new Rect(closeButtonRect.x-10, 140, xButtonSize, xButtonSize);
			deletePlayerTwoRect = new Rect(closeButtonRect.x-10, 205, xButtonSize, xButtonSize);
			deletePlayerThreeRect = new Rect(closeButtonRect.x-10, 270, xButtonSize, xButtonSize);
			
			// Select buttons are six button sizes wide (300 px at size 50), and the name labels
			// drawn later overlap them from x 205.
			selectPlayerOneBtnRect = new Rect(95, 140, xButtonSize*6, xButtonSize);
			selectPlayerTwoBtnRect = new Rect(95, 205, xButtonSize*6, xButtonSize);
			selectPlayerThreeBtnRect = new Rect(95, 270, xButtonSize*6, xButtonSize);
			
			labelPlayerOneRect = new Rect(205, 137, xButtonSize*4, xButtonSize);
			labelPlayerTwoRect = new Rect(205, 202, xButtonSize*4, xButtonSize);
			labelPlayerThreeRect = new Rect(205, 265, xButtonSize*4, xButtonSize);
			
			GUI.BeginGroup(selectPlayerGroupRect);
			GUI.DrawTexture(new Rect(0, 0, selectPlayerTexture.width, selectPlayerTexture.height), selectPlayerTexture, ScaleMode.ScaleToFit, true, 0);
		
			// Buttons have empty text, so the skin and background texture supply their look.
			if(GUI.Button(closeButtonRect, string.Empty)) CloseChoosePlayer();			
			if(GUI.Button(deletePlayerOneRect, string.Empty)) DeletePlayerClick(1, playerOneName);
			if(GUI.Button(deletePlayerTwoRect, string.Empty)) DeletePlayerClick(2, playerTwoName);
			if(GUI.Button(deletePlayerThreeRect, string.Empty)) DeletePlayerClick(3, playerThreeName);		
			if(GUI.Button(selectPlayerOneBtnRect, string.Empty)) SelectPlayer(1, playerOneName);
			if(GUI.Button(selectPlayerTwoBtnRect, string.Empty)) SelectPlayer(2, playerTwoName);
			if(GUI.Button(selectPlayerThreeBtnRect, string.Empty)) SelectPlayer(3, playerThreeName);
			
			GUI.Label(labelPlayerOneRect, playerOneName);
			GUI.Label(labelPlayerTwoRect, playerTwoName);
			GUI.Label(labelPlayerThreeRect, playerThreeName);
			
			GUI.EndGroup();
		}
    }
	
	public void CloseChoosePlayer(){
		show = false;
		startMenu.GUIEnabled = true;
	}
	
	public void DeletePlayerClick(int index, string name){
		print("click");
		DeletePlayer(index, name);
	}
	
	public void DeletePlayer(int index, string name){
		// Placeholder slots can't be deleted. The index and name are kept so Confirm knows which
		// slot's keys to remove.
		if(name != "NEW PLAYER"){
			playerNumToDelete = index;
			playerNameToDelete = name;
		
			show = false;
			areYouSureWindow.show = true;
			areYouSureWindow.areYouSureLabel = "Delete '"+name+"'?";
			areYouSureWindow.invoker = this.gameObject;
		}
	}
	
	/// <summary>
	/// Sets the slot on playerData before LoadPuntos so the points load for that slot.
	/// CloseChoosePlayer then hides this window and re-enables the start menu.
	/// </summary>
	public void SelectPlayer(int index, string name){
		startMenu.numPlayer = index;
		startMenu.playerName = name;
		startMenu.GUIEnabled = true;
		
		playerData.numPlayer = index;
		playerData.LoadPuntos();
		
		CloseChoosePlayer();
	}
	
	/// <summary>
	/// If LastPlayer exists, its value picks the name key; for example, 2 reads "Player2Name".
	/// Otherwise slot 1 with the placeholder name is used.
	/// </summary>
	public void CheckLoad(){
		if (PlayerPrefs.HasKey("LastPlayer")){
			numPlayer = PlayerPrefs.GetInt("LastPlayer");
			playerName = PlayerPrefs.GetString("Player"+numPlayer+"Name");
			startMenu.playerName = playerName;
			startMenu.numPlayer = numPlayer;
		}
		else{
			numPlayer = 1;
			startMenu.playerName = "NEW PLAYER";
			startMenu.numPlayer = 1;
		}
	}
	
	public void LoadPlayers(){
		playerOneName = PlayerPrefs.GetString("Player1Name");
		playerTwoName = PlayerPrefs.GetString("Player2Name");
		playerThreeName = PlayerPrefs.GetString("Player3Name");
		// Slots are checked 3, 2, 1, so a filled lower slot overrides a higher one. For example,
		// with slots 2 and 3 filled, numPlayer ends at 2. With slot 1 empty, playerName still ends
		// as the placeholder, because the last line always sets it. GetString returns "" for
		// missing keys, which is what these checks test.
		if(playerThreeName == string.Empty){playerThreeName = "NEW PLAYER"; playerName = playerThreeName;}else{numPlayer = 3; playerName = playerThreeName;}
		if(playerTwoName == string.Empty){playerTwoName = "NEW PLAYER"; playerName = playerTwoName;}else{numPlayer = 2; playerName = playerTwoName;}
		if(playerOneName == string.Empty){playerOneName = "NEW PLAYER"; playerName = playerOneName;}else{numPlayer = 1; playerName = playerOneName;}
	}
	
	public void ReorderPlayerPrefs(){
	}
	
	#region AreYouSure
	/// <summary>
	/// For slot 2 this deletes "Player2Name" and keys prefixed "2", such as "2LastSelectedVippet".
	/// Save flushes them, and LoadPlayers then shows that slot as the placeholder.
	/// </summary>
	public void Confirm(){
		areYouSureWindow.show = false;
		show = true;
		//DELETE PlayerPrefs playerNumToDelete
		Debug.LogWarning("Recorda ELIMINAR aqui (amb DeleteKey, no assingnant a '' o a 0) totes les dades que estiguin a PlayerData (nom, punts, etc)");
		PlayerPrefs.DeleteKey("Player"+playerNumToDelete+"Name");
		PlayerPrefs.DeleteKey(playerNumToDelete+"LastSelectedVippet");
		PlayerPrefs.DeleteKey(playerNumToDelete+"AlexPoints");
		PlayerPrefs.DeleteKey(playerNumToDelete+"JulietPoints");
		PlayerPrefs.DeleteKey(playerNumToDelete+"NylaPoints");
		PlayerPrefs.DeleteKey(playerNumToDelete+"LadyGigiPoints");
		PlayerPrefs.DeleteKey(playerNumToDelete+"GwenPoints");
		PlayerPrefs.DeleteKey(playerNumToDelete+"TaylorPoints");
		PlayerPrefs.Save();
		
		LoadPlayers();
		
		print("Confirm!!");
	}
	/// <summary>
	/// Closes the dialog and shows the picker again without touching PlayerPrefs.
	/// </summary>
	public void Cancel(){
		areYouSureWindow.show = false;
		show = true;
		print("Cancel!!");
	}
	#endregion
	public void DoNothing(){}

	public void Main(){
	}
}
