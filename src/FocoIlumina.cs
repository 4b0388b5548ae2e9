/*
 * Keeps a projector spotlight aimed at focusTarget each frame and lets Encen switch the projector
 * and its two child renderers on or off.
 */
using UnityEngine;

[System.Serializable]
public class FocoIlumina : MonoBehaviour
{
	public Transform focusTarget;

	public Projector projector;

	public Transform foco;

	public Transform focoB;

	public Color ambientDarkColor;

	public virtual void  Start ()
	{
		foco = transform.FindChild ("Foco");
		focoB = transform.FindChild ("FocoB");
		projector = (Projector) GetComponent (typeof(Projector));
	}

	public virtual void  Update ()
	{
		if (focusTarget)
			transform.LookAt (focusTarget);
	}

	public virtual void  Encen (object mode)
	{
		// True or any non-zero number turns the light on; the ambient colour is set to the dark
		// colour in both modes.
		projector.enabled = System.Convert.ToBoolean (mode);
		foco.renderer.enabled = System.Convert.ToBoolean (mode);
		focoB.renderer.enabled = System.Convert.ToBoolean (mode);
		RenderSettings.ambientLight = ambientDarkColor;
	}

	public virtual void  Main ()
	{
	}
}
