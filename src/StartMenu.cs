/*
 * Draws the title menu with Unity's immediate-mode GUI and starts a game for the typed player
 * name. Start finds or creates the shared PlayerData object and caches the message, instructions
 * and player-select windows. Update recomputes screen scale factors that OnGUI applies to every
 * designer rectangle each frame. Go matches the name to one of three saved PlayerPrefs slots or
 * claims a free one, then hands off to the loading object to load the next scene. While a window
 * is open, GUIEnabled stays false and greys all buttons until Enable is called.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class StartMenu : MonoBehaviour {

	public float designScreenWidth;
	
	public float designScreenHeight;
	
	/// <summary>
	/// Uniform factor, 0.8 on screens narrower than mediumScreen and 1 otherwise, used for the
	/// ZALVERO button and the corner icons so they keep their proportions.
	/// </summary>
	private float scale = 1;
	
	public float mediumScreen;
	
	public float bigScreen;
	
	public GUISkin vGUISkin;
	
	/// <summary>
	/// Cleared whenever a modal window opens; OnGUI copies it into GUI.enabled, so false greys
	/// every button.
	/// </summary>
	public bool GUIEnabled = true;
	
	public string playerName;
	
	public int numPlayer;
	
	public Texture2D playersMenuTexture;
	
	public Texture2D goTexture;
	
	public Texture2D optionsTexture;
	
	public Texture2D creditsTexture;
	
	public Texture2D zalveroTexture;
	
	public Texture2D vippetsTexture;
	
	public Texture2D slotsBusyTexture;
	
	public Texture2D youtubeTexture;
	
	public Texture2D facebookTexture;
	
	public Texture2D instructionsButtonTexture;
	
	/// <summary>
	/// Designer-space rectangles; OnGUI multiplies them by the scale factors into the private rects
	/// below on every GUI event, so edits here take effect at runtime.
	/// </summary>
	public Rect OriginalGroupRect;
	
	public Rect OriginalPlayersRect;
	
	public Rect OriginalPlayerNameRect;
	
	public Rect OriginalGoRect;
	
	public Rect OriginalOptionsRect;
	
	public Rect OriginalCreditsRect;
	
	public Rect OriginalZALVERORect;
	
	public Rect OriginalVippetsRect;
	
	public Rect insertNameWindowRect;
	
	private Rect groupRect;
	
	private Rect playersRect;
	
	private Rect playerNameRect;
	
	private Rect goRect;
	
	private Rect optionsRect;
	
	private Rect creditsRect;
	
	private Rect ZALVERORect;
	
	private Rect vippetsRect;
	
	private Rect youtubeRect;
	
	private Rect facebookRect;
	
	private Rect slotsBusyRect;
	
	private Rect instructionsButtonRect;
	
	private float scaleX = 1;
	
	private float scaleY = 1;
	
	/// <summary>
	/// Set false once Go starts loading, which stops OnGUI drawing the menu.
	/// </summary>
	private bool showGUI = true;
	
	private bool showSelectPlayer;
	
	public GameObject loadingPrefab;
	
	public GameObject loading;
	
	public Loading loadingScript;
	
	public SelectPlayerWindow selectPlayerWindow;
	
	public PlayerData playerData;
	
	public GameObject playerDataPrefab;
	
	public GameObject pauseWindowPrefab;
	
	private GameObject playerDataObj;
	
	private GameObject pauseWindowObj;
	
	private MessageWindow messageWindow;
	
	private InstructionsWindow instructionsWindow;
	
	public virtual void Start(){
		// Reuses a PlayerData object already in the scene, otherwise creates one under that exact
		// name so later lookups by name find it.
		this.playerDataObj = GameObject.Find( "PlayerData" );
		if ( this.playerDataObj == null ) {
			this.playerDataObj = ( (GameObject)Instantiate( this.playerDataPrefab ) );
			this.playerDataObj.name = "PlayerData";
		}
		this.playerData = ( this.playerDataObj.GetComponent( "PlayerData" ) as PlayerData );
		// These lookups need objects with exactly these names in the scene; if Find returns null,
		// the GetComponent call throws.
		this.selectPlayerWindow = ( GameObject.Find( "SelectPlayerWindow" ).GetComponent( "SelectPlayerWindow" ) as SelectPlayerWindow );
		this.messageWindow = ( GameObject.Find( "MessageWindow" ).GetComponent( "MessageWindow" ) as MessageWindow );
		this.instructionsWindow = ( GameObject.Find( "InstructionsWindow" ).GetComponent( "InstructionsWindow" ) as InstructionsWindow );
		// The loading screen is created now but kept inactive until Go activates it.
		this.loading = ( (GameObject)Instantiate( this.loadingPrefab ) );
		this.loadingScript = ( this.loading.GetComponent( "Loading" ) as Loading );
		this.loading.SetActiveRecursively( false );
	}
	
	public virtual void Update(){
		// Screens under 1024 pixels wide get a horizontal scale 4% smaller; for example an 800
		// pixel screen with designScreenWidth 1000 gives 0.8 × 0.96 = 0.768.
		if ( Screen.width < 1024 ) {
			this.scaleX = ( Screen.width / this.designScreenWidth ) * 0.96f;
		}
		else {
			this.scaleX = ( Screen.width / this.designScreenWidth );
		}
		this.scaleY = ( Screen.height / this.designScreenHeight );
	}
	
	public virtual void OnGUI(){
		if ( this.showGUI ) {
			// Skin and scale are chosen anew on every GUI event; screens at or above mediumScreen
			// use scale 1 whatever their width.
			if ( !( Screen.width >= this.mediumScreen ) ) {
				Debug.LogWarning( "Using small skin" );
				this.scale = 0.8f;
			}
			else {
				if ( ( Screen.width >= this.mediumScreen ) && ( Screen.width < this.bigScreen ) ) {
					Debug.LogWarning( "Using medium skin" );
					GUI.skin = this.vGUISkin;
					this.scale = 1;
				}
				else {
					Debug.LogWarning( "Using big skin" );
					GUI.skin = this.vGUISkin;
					this.scale = 1;
				}
			}
			GUI.skin = this.vGUISkin;
			GUI.depth = 100;
			GUI.enabled = this.GUIEnabled;
			this.groupRect = new Rect(this.OriginalGroupRect.x * this.scaleX, this.OriginalGroupRect.y * this.scaleY, this.OriginalGroupRect.width * this.scaleX, this.OriginalGroupRect.height * this.scaleY);
			// At aspect 1.6 or wider the whole group shifts left by 20 design pixels, scaled by
			// scaleX.
			if ( !( Camera.main.aspect < 1.6f ) ) {
				this.groupRect.x = ( ( this.OriginalGroupRect.x * this.scaleX ) - ( this.scaleX * 20 ) );
			}
			this.playersRect = new Rect(this.OriginalPlayersRect.x * this.scaleX, this.OriginalPlayersRect.y * this.scaleY, this.OriginalPlayersRect.width * this.scaleX, this.OriginalPlayersRect.height * this.scaleY);
			this.playerNameRect = new Rect(this.OriginalPlayerNameRect.x * this.scaleX, this.OriginalPlayerNameRect.y * this.scaleY, this.OriginalPlayerNameRect.width * this.scaleX, ( this.OriginalPlayerNameRect.height * this.scaleY ) * 1.2f);
			this.goRect = new Rect(this.OriginalGoRect.x * this.scaleX, this.OriginalGoRect.y * this.scaleY, this.OriginalGoRect.width * this.scaleX, this.OriginalGoRect.height * this.scaleY);
			this.optionsRect = new Rect(this.OriginalOptionsRect.x * this.scaleX, this.OriginalOptionsRect.y * this.scaleY, this.OriginalOptionsRect.width * this.scaleX, this.OriginalOptionsRect.height * this.scaleY);
			this.creditsRect = new Rect(this.OriginalCreditsRect.x * this.scaleX, this.OriginalCreditsRect.y * this.scaleY, this.OriginalCreditsRect.width * this.scaleX, this.OriginalCreditsRect.height * this.scaleY);
			// Unlike the other menu buttons, this one scales uniformly by scale, so its position
			// does not follow the screen size.
			this.ZALVERORect = new Rect(this.OriginalZALVERORect.x * this.scale, this.OriginalZALVERORect.y * this.scale, this.OriginalZALVERORect.width * this.scale, this.OriginalZALVERORect.height * this.scale);
			this.vippetsRect = new Rect(this.OriginalVippetsRect.x * this.scaleX, this.OriginalVippetsRect.y * this.scaleY, this.OriginalVippetsRect.width * this.scaleX, this.OriginalVippetsRect.height * this.scaleY);
			this.youtubeRect = new Rect(Screen.width - ( this.youtubeTexture.width * this.scale ), Screen.height - ( this.youtubeTexture.height * this.scale ), this.youtubeTexture.width * this.scale, this.youtubeTexture.height * this.scale);
			// Placed just left of the YouTube icon: screen width minus both icon widths minus a
			// 5-unit gap, all multiplied by scale.
			this.facebookRect = new Rect((Screen.width - ( this.facebookTexture.width * this.scale )) - ( 5 * this.scale ) - ( this.youtubeTexture.width * this.scale ), Screen.height - ( this.facebookTexture.height * this.scale ), this.facebookTexture.width * this.scale, this.facebookTexture.height * this.scale);
			// Anchored at the left edge; its top sits 1.2 scaled texture heights above the bottom
			// of the screen while its height is 1.5 scaled texture heights.
			this.instructionsButtonRect = new Rect(0, Screen.height - ( this.instructionsButtonTexture.height * ( this.scaleY * 1.2f ) ), this.instructionsButtonTexture.width * ( this.scaleX * 1.5f ), this.instructionsButtonTexture.height * ( this.scaleY * 1.5f ));
			// Rects drawn inside the group are offsets from groupRect's corner, not screen
			// positions.
			GUI.BeginGroup( this.groupRect );
			if ( GUI.Button( this.goRect, this.goTexture ) ) {
				this.Go(  );
			}
			if ( GUI.Button( this.playersRect, this.playersMenuTexture ) ) {
				this.ShowPlayersMenu(  );
			}
			// Input is capped at 15 characters.
			this.playerName = GUI.TextField( this.playerNameRect, this.playerName, 15 );
			GUI.EndGroup(  );
			if ( GUI.Button( this.ZALVERORect, this.zalveroTexture ) ) {
				this.ZALVERO(  );
			}
			if ( GUI.Button( this.vippetsRect, this.vippetsTexture ) ) {
				this.Vippets(  );
			}
			if ( GUI.Button( this.youtubeRect, this.youtubeTexture ) ) {
				this.Youtube(  );
			}
			if ( GUI.Button( this.facebookRect, this.facebookTexture ) ) {
				this.Facebook(  );
			}
			if ( GUI.Button( this.instructionsButtonRect, this.instructionsButtonTexture ) ) {
				this.Instructions(  );
			}
		}
		( (ScreenPrints)GameObject.Find( "ScreenPrints" ).GetComponent( typeof(ScreenPrints) ) ).Print( Camera.main.aspect.ToString(), 9 );
	}
	
	public virtual void ShowPlayersMenu(){
		this.selectPlayerWindow.show = true;
		this.GUIEnabled = false;
	}
	
	/// <summary>
	/// Resolves the typed name to a save slot from 1 to 3, writes it to PlayerPrefs and PlayerData,
	/// then loads the next scene; rejected names, or names with no slot left, open the message
	/// window instead.
	/// </summary>
	public virtual void Go(){
		bool slotFound = false;
		int freeSlot = 0;
		// Rejects the placeholder NEW PLAYER, null, the empty string and names made of one to
		// three spaces.
		if ( ( ( ( this.playerName == "NEW PLAYER" ) || ( this.playerName == string.Empty ) ) || ( this.playerName == null ) ) || ( this.playerName == " " ) || ( this.playerName == "  " ) || ( this.playerName == "   " ) ) {
			this.GUIEnabled = false;
			this.messageWindow.message = Languages.GetText( "New Name" );
			this.messageWindow.show = true;
			this.messageWindow.invoker = this.gameObject;
		}
		else {
			GUI.enabled = false;
			// Slots are checked 1 to 3 without stopping, so if the name appears in several slots
			// the highest one wins.
			if ( PlayerPrefs.GetString( "Player1Name" ) == this.playerName ) {
				slotFound = true;
				this.numPlayer = 1;
			}
			if ( PlayerPrefs.GetString( "Player2Name" ) == this.playerName ) {
				slotFound = true;
				this.numPlayer = 2;
			}
			if ( PlayerPrefs.GetString( "Player3Name" ) == this.playerName ) {
				slotFound = true;
				this.numPlayer = 3;
			}
			if ( !( slotFound ) ) {
				print( "noplayer" );
				// Checked 3 down to 1, so the lowest free slot wins: with slot 1 taken and slots 2
				// and 3 empty, freeSlot ends at 2. A slot counts as free when its stored name is
				// empty or NEW PLAYER.
				if ( ( PlayerPrefs.GetString( "Player3Name" ) == "NEW PLAYER" ) || ( PlayerPrefs.GetString( "Player3Name" ) == string.Empty ) ) {
					freeSlot = 3;
				}
				if ( ( PlayerPrefs.GetString( "Player2Name" ) == "NEW PLAYER" ) || ( PlayerPrefs.GetString( "Player2Name" ) == string.Empty ) ) {
					freeSlot = 2;
				}
				if ( ( PlayerPrefs.GetString( "Player1Name" ) == "NEW PLAYER" ) || ( PlayerPrefs.GetString( "Player1Name" ) == string.Empty ) ) {
					freeSlot = 1;
				}
				if ( freeSlot > 0 ) {
					this.numPlayer = freeSlot;
					slotFound = true;
				}
				else {
					print( "Free a slot!" );
					this.messageWindow.show = true;
					this.messageWindow.invoker = this.gameObject;
					this.messageWindow.message = Languages.GetText( "Slots Busy" );
					this.GUIEnabled = false;
				}
			}
			if ( slotFound ) {
				print( "new player" );
				PlayerPrefs.SetString( (("Player" + this.numPlayer) + "Name"), this.playerName );
				PlayerPrefs.SetInt( "LastPlayer", this.numPlayer );
				this.playerData.numPlayer = this.numPlayer;
				this.playerData.LoadPuntos(  );
				this.playerData.playerName = this.playerName;
				// Save writes the slot name and LastPlayer to disk before the scene change.
				PlayerPrefs.Save(  );
				this.selectPlayerWindow.LoadPlayers(  );
				this.showGUI = false;
				this.loading.SetActiveRecursively( true );
				// The coroutine is started on the loading object, so it keeps running after this
				// menu stops drawing.
				this.loadingScript.StartCoroutine_Auto( this.loadingScript.LoadLevel( "VippetSelection" ) );
			}
		}
	}
	
	public virtual void Options(){
	}
	
	public virtual void Credits(){
	}
	
	public virtual void ZALVERO(){
		Application.OpenURL( "http://www.toymaker.example" );
	}
	
	public virtual void Vippets(){
		Application.OpenURL( "http://www.petfans.example" );
	}
	
	public virtual void Youtube(){
		Application.OpenURL( "https://www.youtube.com/user/examplechannel" );
	}
	
	public virtual void Facebook(){
		Application.OpenURL( "http://www.facebook.com/pages/example-page/000000000000000?ref=ts&fref=ts" );
	}
	
	/// <summary>
	/// Turns the buttons back on after ShowPlayersMenu, Go or Instructions cleared GUIEnabled.
	/// </summary>
	public virtual void Enable(){
		this.GUIEnabled = true;
	}
	
	public virtual void Instructions(){
		this.GUIEnabled = false;
		this.instructionsWindow.caller = this.gameObject;
		this.instructionsWindow.show = true;
	}
	
	public virtual void Main(){
	}
	
}
