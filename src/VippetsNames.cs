/*
 * Shows the letters of one of six named holders and switches each letter's renderer as it moves
 * against its starting height. Start finds the six child holders and records every letter child's
 * starting local y into a per-holder array, then hides everything. ShowOne picks a holder and its
 * recorded heights and plays the animation. Update then compares each letter's current y with its
 * recorded value. holderToShow and lettersToCompare are set together by ShowOne, and
 * ShowAll(false) clears holderToShow. Start must run before ShowOne or Update, because the arrays
 * are filled there.
 */
using System;
using UnityEngine;

[Serializable]
public class VippetsNames : MonoBehaviour
{
	public string selectedVippet;
	public GameObject AlexHolder;
	public GameObject GwenHolder;
	public GameObject JulietHolder;
	public GameObject LadyGigiHolder;
	public GameObject NylaHolder;
	public GameObject TaylorHolder;
	/// <summary>
	/// Each array holds the starting local y of its holder's children, in child order, sized in
	/// Start to the child count at that moment.
	/// </summary>
	public float[] AlexLetters;
	public float[] GwenLetters;
	public float[] JulietLetters;
	public float[] LadyGigiLetters;
	public float[] NylaLetters;
	public float[] TaylorLetters;
	public GameObject[] VippetsHolders;
	/// <summary>
	/// Parallel to VippetsHolders: index n of each refers to the same holder, which is how Start
	/// pairs arrays with transforms.
	/// </summary>
	public UnityScript.Lang.Array VippetsLetters;
	public GameObject holderToShow;
	public float[] lettersToCompare;

	public virtual void Start()
	{
		AlexHolder = transform.Find("AlexHolder").gameObject;
		GwenHolder = transform.Find("GwenHolder").gameObject;
		JulietHolder = transform.Find("JulietHolder").gameObject;
		LadyGigiHolder = transform.Find("LadyGigiHolder").gameObject;
		NylaHolder = transform.Find("NylaHolder").gameObject;
		TaylorHolder = transform.Find("TaylorHolder").gameObject;
		AlexLetters = new float[AlexHolder.transform.childCount];
		GwenLetters = new float[GwenHolder.transform.childCount];
		JulietLetters = new float[JulietHolder.transform.childCount];
		LadyGigiLetters = new float[LadyGigiHolder.transform.childCount];
		NylaLetters = new float[NylaHolder.transform.childCount];
		TaylorLetters = new float[TaylorHolder.transform.childCount];
		VippetsHolders = new GameObject[]{AlexHolder, GwenHolder, JulietHolder, LadyGigiHolder, NylaHolder, TaylorHolder};
		// The order here must match the holder order on the line above, or heights get recorded
		// into the wrong array.
		VippetsLetters = new UnityScript.Lang.Array(new object[]{AlexLetters, GwenLetters, JulietLetters, LadyGigiLetters, NylaLetters, TaylorLetters});
		
		int holderIndex = 0;
		
		while (holderIndex < VippetsLetters.length)
		{
			int letterIndex = 0;
			float[] letters = (float[])VippetsLetters[holderIndex];
			Transform letter;
			// Children are enumerated in transform order, the same order Update uses, so
			// letterIndex pairs each child with its own recorded height.
			System.Collections.IEnumerator children = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(VippetsHolders[holderIndex].transform);
			while (children.MoveNext())
			{
				letter = (Transform)children.Current;
				letters[letterIndex] = letter.transform.localPosition.y;
				letterIndex++;
			}
			holderIndex++;
		}
		
		// Everything begins hidden, with the animation rewound and nothing selected.
		ShowAll(false);
	}

	public virtual void Update()
	{
		// Unity's object-to-bool conversion is false when the reference is null or destroyed, so
		// nothing runs until ShowOne picks a holder.
		if (holderToShow)
		{
			int letterIndex = 0;
			Transform letter;
			System.Collections.IEnumerator children = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(holderToShow.transform);
			while (children.MoveNext())
			{
				letter = (Transform)children.Current;
				// Exact float equality: a letter back at its recorded height is hidden, one below
				// it is shown, and one above it keeps its state. With a recorded 2.0, a current
				// 1.5 shows the letter and a current 2.0 hides it.
				if (letter.transform.localPosition.y == lettersToCompare[letterIndex])
				{
					letter.transform.gameObject.renderer.enabled = false;
					print("Desapareix");
				}
				if (letter.transform.localPosition.y < lettersToCompare[letterIndex])
				{
					letter.transform.gameObject.renderer.enabled = true;
					print("Apareix");
				}
				letterIndex++;
			}
		}
	}

	/// <summary>
	/// Toggles every renderer under all six holders, then rewinds the animation for off or plays it
	/// for on.
	/// </summary>
	public virtual void ShowAll(bool on)
	{
		int holderIndex = 0;
		while (holderIndex < VippetsHolders.Length)
		{
			GameObject holder = VippetsHolders[holderIndex];
			Component[] renderers = holder.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer renderer in renderers)
			{
				renderer.enabled = on;
			}
			holderIndex++;
		}
		// Clearing holderToShow stops Update's comparisons; lettersToCompare keeps its last value.
		if (!on)
		{
			animation.Rewind();
			holderToShow = null;
		}
		else
		{
			animation.Play();
		}
	}

	public virtual void ShowOne(string vippet)
	{
		// Hides every holder and clears the previous selection before the new one is chosen.
		ShowAll(false);
		// A name matching no case leaves holderToShow null, so Update does nothing, yet the
		// animation below still plays.
		switch (vippet)
		{
			case "Alex":
			{
				holderToShow = AlexHolder;
				lettersToCompare = AlexLetters;
				break;
			}
			case "Gwen":
			{
				holderToShow = GwenHolder;
				lettersToCompare = GwenLetters;
				break;
			}
			case "Juliet":
			{
				holderToShow = JulietHolder;
				lettersToCompare = JulietLetters;
				break;
			}
			case "LadyGigi":
			{
				holderToShow = LadyGigiHolder;
				lettersToCompare = LadyGigiLetters;
				break;
			}
			case "Nyla":
			{
				holderToShow = NylaHolder;
				lettersToCompare = NylaLetters;
				break;
			}
			case "Taylor":
			{
				holderToShow = TaylorHolder;
				lettersToCompare = TaylorLetters;
				break;
			}
		}
		// Speed 3 plays the "Take 001" clip at three times its normal rate.
		animation["Take 001"].speed = 3;
		animation.Play();
	}
}
