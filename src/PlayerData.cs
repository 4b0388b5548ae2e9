using System;
using UnityEngine;

/// <summary>
/// Holds one player slot's points for every character. Stored keys are the slot number followed by
/// a fixed suffix, so slot 2 reads and writes keys such as "2AlexPoints".
/// </summary>
[System.Serializable]
public class PlayerData : MonoBehaviour {
	// Guardem el numero del jugador
	public int numPlayer;
	// Guardem el nom del jugador
	public string playerName;
	// Guardem el vippet que estem utilitzant
	public string vippet;
	// Guardem la skin
	public GUISkin guiSkin, guiSkinSmall;
	// Medim la mida de la pantalla per veure quina skin farem servir
	public float smallScreen;
	// Guardem la mida de la skin
	private float scale = 1;
	// Mostrar la barra
	public bool show, showBack, showCountDown;
	// Punts per mostrar
	public string points = String.Empty;
	// Creem les textures que utilitzarem per les diferents pantalles
	public Texture2D puntosTexture, backButton;
	// Guardem els rectengles de puntacio i el boto back
	public Rect puntosRect, labelRect, buttonLabelRect;
	// Objecte al que avisem quan premem el boto back
	public GameObject caller;
	// Guardem els punts de cada vippet
	public int AlexPoints, JulietPoints, NylaPoints, LadyGigiPoints, GwenPoints, TaylorPoints;
	// Guardem el temps que s'ha d'estar en joc el pelu pentinat
	public int peluTimeDuration = 90, secondsLeft;
	// Guardem el temps en el que comencem a contar pel pentinat
	public float startPeluTime;

	/// <summary>
	/// DontDestroyOnLoad keeps this object alive across scene loads, so points stay in memory
	/// between scenes. The player number must be read before LoadPuntos, because every key is built
	/// from it.
	/// </summary>
	public virtual void Start () {
		// Fem que es mantingui tot el temps perque ens guardi dades
		DontDestroyOnLoad(transform.gameObject);
		// Agafem el numero de l'ultim jugador
		numPlayer = PlayerPrefs.GetInt("LastPlayer");
		LoadPuntos();
	}

	/// <summary>
	/// Needs puntosTexture and backButton assigned, since the group height is taken from their
	/// heights. Keys that were never written read back as 0 points and an empty character name.
	/// </summary>
	public virtual void LoadPuntos()
	{
		// Fem el rectangle de la puntacio i dels botons
		puntosRect = new Rect(5, 5, Screen.width, puntosTexture.height + backButton.height + 50);

		// Carreguem les dades de l'ultima sesio guardada per saber quin es el ultim personatge amb el que hem jugat
		vippet = PlayerPrefs.GetString(numPlayer.ToString() + "LastSelectedVippet");

		// Agafem els punts guardats de l'ultima partida jugada
		AlexPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "AlexPoints");
		// Each character has its own key, and SavePoints writes the same six suffixes. Renaming
		// one here without changing it there breaks saving for that character.
		JulietPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "JulietPoints");
		NylaPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "NylaPoints");
		LadyGigiPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "LadyGigiPoints");
		GwenPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "GwenPoints");
		TaylorPoints = PlayerPrefs.GetInt(numPlayer.ToString() + "TaylorPoints");

		// Modifiquem el points per posar els de la que tenim seleccionada
		IncreasePoints(0);
	}

	/// <summary>
	/// Runs several times per frame. The countdown is recomputed from startPeluTime each call
	/// rather than decremented, so the number of calls does not change the result.
	/// </summary>
	public virtual void OnGUI() {
		// Controlem si mostrem els punts o no
		if (show) {
			// Mostrar els punts
			ShowPoints();

			// Controlem la mida de la pantalla per posar una skin o la altre
			// Per veure els telefons com han de ser
			if (Screen.width < smallScreen){
				// This logs on every GUI call while the small skin is active.
				Debug.LogWarning("Using small skin");
				// Posem la skin
				GUI.skin = guiSkinSmall;
				// Modifiquem la mida dels objectes segons la pantalla
				scale = 0.6f;
			} else {
				// Posem la skin
				GUI.skin = guiSkin;
				// The scale value picks the layout branches below. Only exactly 1 selects the
				// full-size countdown and back button.
				scale = 1;
			}
			
			// Calculem els segons que ens queden
			secondsLeft = (int) (peluTimeDuration - (Time.time - startPeluTime));

			// Dibuixem el rectangle principal per la puntuacio i la informacio del joc
			GUI.BeginGroup (puntosRect);

			// Dibuixem la textura dels punts amb la mida especificada
			GUI.DrawTexture (new Rect (5, 5, puntosTexture.width * scale, puntosTexture.height * scale), puntosTexture);

			// Si volem mostrar el count down, el mostrem
			if (showCountDown){				
				// Dependen de la skin o la altre el mostrem super xic o no
				if (scale == 1){
					// In full size the countdown box is right-aligned, 60 pixels in from the
					// screen edge minus the texture width. For example, 800 wide with a 200 wide
					// texture gives x = 540.
					GUI.DrawTexture (new Rect (Screen.width - puntosTexture.width - 60, 5, puntosTexture.width, puntosTexture.height), puntosTexture);
					GUI.Label (new Rect(Screen.width - puntosTexture.width - 50, 5, puntosTexture.width, puntosTexture.height), Languages.GetText("Tiempo") + secondsLeft);
				} else {
					// The small layout uses a fixed 225 pixel inset from the right edge instead of
					// the texture width.
					GUI.DrawTexture (new Rect (Screen.width - 225, 5, puntosTexture.width * scale, puntosTexture.height * scale), puntosTexture);
					GUI.Label (new Rect(Screen.width - 220, 7, puntosTexture.width * scale, puntosTexture.height * scale), Languages.GetText("Tiempo") + secondsLeft);
				}
			}

			// The stored name "LadyGigi" has no space, so it is expanded here for display only.
			// The other names are shown exactly as stored.
			if (vippet == "LadyGigi")
				GUI.Label (labelRect, "Lady Gigi:" + points);
			else
				GUI.Label (labelRect, vippet + ": " + points);
			// Changing labelRect here only takes effect on the next GUI call, and it is never
			// restored if the scale goes back to 1.
			if (scale < 1)
				labelRect.y = 7;

			// Comprobem si tenim el boto de back per veure-lo i actuar-hi en consequencia
			if (showBack){
				// Mostrem el boto de back en funcio de la skin
				if (scale == 1)
				{
					// Boto i etiqueta del boto de back
					if (GUI.Button (new Rect (5, 5 + puntosTexture.height, backButton.width, backButton.height), backButton))
						BackPressed();
					// The button label rect is shared by both layouts. The small layout moves it
					// after drawing, so it is in place from the next call onward.
					GUI.Label (buttonLabelRect,"Back");
				} else {
					// Boto i etiqueta del boto de back mes petit
					if (GUI.Button (new Rect (0, 5 + (puntosTexture.height * 0.6f), backButton.width * 0.7f, backButton.height * 0.7f), backButton))
						BackPressed();
					GUI.Label (buttonLabelRect,"Back");
					buttonLabelRect.x = 35;
					buttonLabelRect.y = 35;
				}
			}
		
			// Tanquem el rectangle dels punts i el boto back
			GUI.EndGroup ();
		} else {
			// While hidden, the countdown start is re-anchored every call. The timer therefore
			// starts from the moment show becomes true, and the 90 here matches the default
			// duration.
			secondsLeft = 90;
			startPeluTime = Time.time;
		}
		// Outside the hidden branch, so a negative secondsLeft saves and notifies the caller.
		// Because nothing resets the timer here, this repeats on every call until show turns off.
		if (secondsLeft < 0)
			BackPressed();
	}

	/**
		FUNCIONS
	**/
	public virtual void IncreasePoints(int cant)
	{
		// Actualitzem els punts i els feim visible
		switch (vippet) {
			// Adds cant to the selected character and refreshes the display string. A cant of 0
			// only refreshes the display. Unknown names change nothing, and there is no clamp or
			// overflow check.
			case "Alex":
				AlexPoints += cant;
				points = AlexPoints.ToString();
				break;
			case "Juliet":
				JulietPoints += cant;
				points = JulietPoints.ToString();
				break;
			case "Nyla":
				NylaPoints += cant;
				points = NylaPoints.ToString();
				break;
			case "LadyGigi":
				LadyGigiPoints += cant;
				points = LadyGigiPoints.ToString();
				break;
			case "Taylor":
				TaylorPoints += cant;
				points = TaylorPoints.ToString();
				break;
			case "Gwen":
				GwenPoints += cant;
				points = GwenPoints.ToString();
				break;
		}
	}

	/// <summary>
	/// Same name switch as IncreasePoints but without changing any score. An unknown name leaves
	/// points as it was.
	/// </summary>
	public virtual void ShowPoints()
	{
		switch (vippet) {
			case "Alex":
				points = AlexPoints.ToString();
				break;
			case "Juliet":
				points = JulietPoints.ToString();
				break;
			case "Nyla":
				points = NylaPoints.ToString();
				break;
			case "LadyGigi":
				points = LadyGigiPoints.ToString();
				break;
			case "Taylor":
				points = TaylorPoints.ToString();
				break;
			case "Gwen":
				points = GwenPoints.ToString();
				break;
		}
	}

	public virtual void DecreasePoints(int cant){
		print (">>>>>>>" + vippet);
		// Actualitzem els punts del que correspongui
		switch(vippet){
			// Subtracting never leaves a score below zero. For example, 3 points minus 5 gives 0.
			case "Alex":
				AlexPoints -= cant;
				if (AlexPoints < 0)
					AlexPoints = 0;
				points = AlexPoints.ToString();
				break;
			case "Juliet":
				JulietPoints -= cant;
				if (JulietPoints < 0)
					JulietPoints = 0;
				points = JulietPoints.ToString();
				break;
			case "Nyla":
				NylaPoints -= cant;
				if (NylaPoints < 0)
					NylaPoints = 0;
				points = NylaPoints.ToString();
				break;
			case "LadyGigi":
				LadyGigiPoints -= cant;
				if (LadyGigiPoints < 0)
					LadyGigiPoints = 0;
				points = LadyGigiPoints.ToString();
				break;
			case "Taylor":
				TaylorPoints -= cant;
				if (TaylorPoints < 0)
					TaylorPoints = 0;
				points = TaylorPoints.ToString();
				break;
			case "Gwen":
				GwenPoints -= cant;
				if (GwenPoints < 0)
					GwenPoints = 0;
				points = GwenPoints.ToString();
				break;
		}
	}

	/**
		LLAMADA A LOS MENUS
	**/
	public virtual void BackPressed(){
		// Guardem les dades
		SavePoints();

		// Avisem al caller per tornar a la pantalla principal
		if (caller)
			caller.SendMessage ("BackPressed", this);
	}

	/// <summary>
	/// Writes the last character and all six scores under the current slot prefix. The explicit
	/// Save flushes them to disk immediately.
	/// </summary>
	public virtual void SavePoints(){
		Debug.LogWarning("Saving all things form player " + numPlayer);
		Debug.LogWarning("recorda guardar punts quan surti de la pelu per la porta!!");
		// Guardem el ultim personatge amb el que hem jugat
		PlayerPrefs.SetString(numPlayer.ToString() + "LastSelectedVippet", vippet);

		// Guardem els punts amb els que hem jugat
		PlayerPrefs.SetInt(numPlayer.ToString() + "AlexPoints", AlexPoints);
		PlayerPrefs.SetInt(numPlayer.ToString() + "JulietPoints", JulietPoints);
		PlayerPrefs.SetInt(numPlayer.ToString() + "NylaPoints", NylaPoints);
		PlayerPrefs.SetInt(numPlayer.ToString() + "LadyGigiPoints", LadyGigiPoints);
		PlayerPrefs.SetInt(numPlayer.ToString() + "GwenPoints", GwenPoints);
		PlayerPrefs.SetInt(numPlayer.ToString() + "TaylorPoints", TaylorPoints);

		// Guardem les dades per seguretat
		PlayerPrefs.Save();
	}

	// Funcio per esborrar tots els PlayerPrefs
	public virtual void ResetPlayerPrefs()
	{
		// esborrem tots els PlayerPrefs
		Debug.LogWarning("Estas Borrant els PlayerPrefs!!");
		// Removes every stored key for every slot, not only this player's.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	/**
		INFOLEVEL
	**/
	public virtual void OnLevelWasLoaded(int level){
		// Scenes 1 to 3 hide the bar. Because of the else branch in OnGUI, this also resets the
		// countdown.
		if (level == 1 || level == 2 || level == 3) {
			show = false;
		}
	}

	#region UPDATE
		// Funcio per obrir el menu de pausa si es prem el boto de tornar al telefon
		public virtual void Update ()
		{
			// Miram si s'ha premut el boto de tornar
			if (Input.GetKeyDown(KeyCode.Escape))
				((PauseWindow)transform.FindChild("PauseWindow").GetComponent(typeof(PauseWindow))).PauseMenu();
		}
	#endregion
}
