/*
 * Shows one of four need icons (0 eat, 1 sleep, 2 play, 3 comb) on a random timer and records it
 * in PlayerPrefs so it survives scene loads. The shared key "VippetShowingANeed" holds the root
 * name of the pet whose icon is up, and other pets finding it taken restart their timer instead of
 * showing. Start restores a saved need, CoverNeed clears it, and GetNextNeed picks the next need
 * and its time.
 */
using UnityEngine;

[System.Serializable]
public class VippetNeeds : MonoBehaviour
{
	
	
	public GameObject eatIcon;
	public GameObject sleepIcon;
	public GameObject playIcon;
	public GameObject combIcon;
	
	
	/// <summary>
	/// Index of the current need: 0 to 3 select an icon in ShowNeed; -1 is the saved value meaning
	/// none.
	/// </summary>
	public int need = 0;
	public bool needCovered = false;
	
	/// <summary>
	/// Starts at 0, so the timer has already elapsed on the first Update.
	/// </summary>
	public float nextNeedTime = 0;
	public float nextNeedTimeIncrement;
	public float nextNeedTimeIncrementMultiplier;
	
	
	public bool showingNeed = false;
	
	public ScreenPrints screenPrints;
	
	
	public virtual void Start ()
	{
		eatIcon = transform.FindChild("NeedsHolder/Eat").transform.gameObject;
		combIcon = transform.FindChild("NeedsHolder/Comb").transform.gameObject;
		playIcon = transform.FindChild("NeedsHolder/Play").transform.gameObject;
		sleepIcon = transform.FindChild("NeedsHolder/Sleep").transform.gameObject;
		
		if(nextNeedTimeIncrementMultiplier < 1)
			nextNeedTimeIncrementMultiplier = 1;
		
		
		// Restores only if this pet held the shared key when it was saved; a saved -1 picks a
		// fresh need instead.
		if(PlayerPrefs.GetString("VippetShowingANeed") == transform.root.gameObject.name && PlayerPrefs.GetInt("ShowingANeed") == 1)
		{
			if(PlayerPrefs.GetInt(transform.root.gameObject.name + "Need") == -1)
			{
				GetNextNeed(-1);
			}else{
				print("Starting with need " + PlayerPrefs.GetInt(transform.root.gameObject.name + "Need"));	
				//Need Loaded from PlayerPrefs
				need = PlayerPrefs.GetInt(transform.root.gameObject.name + "Need");
				ShowNeed();
			}
		}
		
		// Runs after the restore, so in any scene other than Street or Peluqueria this pet's saved
		// need and the shared keys are reset even if a need was just restored; those two scenes
		// only resize or raise the icons.
		if(Application.loadedLevelName == "Street")
		{
			eatIcon.transform.localScale = new Vector3(2,2.5f,2);
			sleepIcon.transform.localScale = new Vector3(2,2.5f,2);
			playIcon.transform.localScale = new Vector3(2,2.5f,2);
			combIcon.transform.localScale = new Vector3(2,2.5f,2);
			
			eatIcon.transform.position += new Vector3(0, 0.25f, 0);
			sleepIcon.transform.position += new Vector3(0, 0.25f, 0);
			playIcon.transform.position += new Vector3(0, 0.25f, 0);
			combIcon.transform.position += new Vector3(0, 0.25f, 0);
			
			//Posar una mica mes alt tots a la posicio Z
			eatIcon.transform.position += new Vector3(0, 0, 0.5f);
			sleepIcon.transform.position += new Vector3(0, 0, 0.5f);
			playIcon.transform.position += new Vector3(0, 0, 0.5f);
			combIcon.transform.position += new Vector3(0, 0, 0.5f);	
			
		}else if(Application.loadedLevelName == "Peluqueria"){
			
			//Pujar 3 tot a la posicio Y
			eatIcon.transform.position += new Vector3(0, 3, 0);
			sleepIcon.transform.position += new Vector3(0, 3, 0);
			playIcon.transform.position += new Vector3(0, 3, 0);
			combIcon.transform.position += new Vector3(0, 3, 0);			
		}
		else{
			PlayerPrefs.SetInt(transform.root.gameObject.name + "Need", -1);
			PlayerPrefs.SetString("VippetShowingANeed", string.Empty);
			PlayerPrefs.SetInt("ShowingANeed", 0);
			
			PlayerPrefs.Save();
		
		}
	}
	
	public virtual void Update ()
	{
		if(needCovered == false)
		{
			// When the timer runs out, the pet shows its need if no pet holds the key and restarts
			// its timer if another pet does; if it holds the key itself, neither branch runs and
			// its icon stays up.
			if(Time.time > nextNeedTime)
			{
				//Show Need
				if(PlayerPrefs.GetString("VippetShowingANeed") == string.Empty)
					ShowNeed();
				else if(PlayerPrefs.GetString("VippetShowingANeed") != transform.root.gameObject.name)
					GetNextNeed(-1);
			}
		}else{
			HideNeeds();
			GetNextNeed(-1);
		}
		
		
		// In the AR scene the comb need (3) is covered every frame, which also keeps the shared
		// keys cleared there.
		if(Application.loadedLevelName == "AR")
		{
				CoverNeed(3);
		}
	}
	
	
	public virtual void GetNextNeed (int n)
	{
		// Integer Random.Range excludes the upper bound, so need is 0 to 3.
		if(n == -1)
			need = Random.Range(0,4);
		else
			need = n;
		
		nextNeedTimeIncrementMultiplier = Random.Range(1, 4);
		// The multiplier is 1 to 3; with nextNeedTimeIncrement 10 and multiplier 2 the next need
		// comes 10 × 2 × 2 = 40 seconds from now.
		nextNeedTime = Time.time + nextNeedTimeIncrement * nextNeedTimeIncrementMultiplier*2;
		needCovered = false;
	}
	
	public virtual void HideNeeds ()
	{
		print("Hiding need");
		
		eatIcon.renderer.enabled = false;
		sleepIcon.renderer.enabled = false;
		playIcon.renderer.enabled = false;
		combIcon.renderer.enabled = false;
	}
	
	public virtual void ShowNeed ()
	{
		HideNeeds();
		
		// A need outside 0 to 3 leaves every icon hidden but still saves the need and claims the
		// key.
		switch(need)
		{
			case 0:
				eatIcon.renderer.enabled = true;
				break;
			case 1:
				sleepIcon.renderer.enabled = true;
				break;
			case 2:
				playIcon.renderer.enabled = true;
				break;
			case 3:
				combIcon.renderer.enabled = true;
				break;
		}
		needCovered = false;
		
		
		PlayerPrefs.SetInt(transform.root.gameObject.name + "Need", need);
		PlayerPrefs.SetInt("ShowingANeed", 1);
		PlayerPrefs.SetString("VippetShowingANeed", transform.root.gameObject.name);

		PlayerPrefs.Save();
	}
	
	//Quan li cridin cover amb la need actual, amaguem tots els icons.
	public virtual void CoverNeed (int n)
	{
		print("coverint need: " + n + ", vippetNeed=" + need);
		// A matching need hides all icons; otherwise only the icon for n is hidden. Both paths
		// reroll the next need and clear this pet's saved need and the shared keys.
		if(n == need)
		{
			HideNeeds();
			needCovered = true;
			print("Need Covered");
			nextNeedTimeIncrementMultiplier = Random.Range(5, 10);
			
			GetNextNeed(-1);
			PlayerPrefs.SetInt(transform.root.gameObject.name + "Need", -1);
			PlayerPrefs.SetString("VippetShowingANeed", string.Empty);
			PlayerPrefs.SetInt("ShowingANeed", 0);
		
			PlayerPrefs.Save();
			
			
			
		}else{
			switch(n)
			{
				case 0:
					eatIcon.renderer.enabled = false;
					break;
				case 1:
					sleepIcon.renderer.enabled = false;
					break;
				case 2:
					playIcon.renderer.enabled = false;
					break;
				case 3:
					combIcon.renderer.enabled = false;
					break;
			}
			needCovered = true;
			print("Need forced Covered");
			nextNeedTimeIncrementMultiplier = Random.Range(5, 10);
			GetNextNeed(-1);
			PlayerPrefs.SetInt(transform.root.gameObject.name + "Need", -1);
			PlayerPrefs.SetString("VippetShowingANeed", string.Empty);
			PlayerPrefs.SetInt("ShowingANeed", 0);
		
			PlayerPrefs.Save();
		}
	}
	
	public virtual void ClearNeedsForTesting ()
	{
		Debug.LogWarning("Clearing all vippet needs");
		// Only this pet's saved need is reset along with the shared keys; other pets' saved needs
		// stay.
		PlayerPrefs.SetInt(transform.root.gameObject.name + "Need", -1);
		PlayerPrefs.SetString("VippetShowingANeed", string.Empty);
		PlayerPrefs.SetInt("ShowingANeed", 0);		
		
		PlayerPrefs.Save();
	}
}
