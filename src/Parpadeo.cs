/*
 * Shows two eyelid objects' renderers to close the eyes, then hides them to open them. ullsTancats
 * records whether the eyes are shut. Each time Time.time passes nextParpadeo, Update flips that
 * state, and each flip schedules the next one.
 */
using UnityEngine;

[System.Serializable]
public class Parpadeo : MonoBehaviour
{
	public GameObject parpellaEs;
	public GameObject parpellaDr;
	public float nextParpadeo;
	public float timeUllsTancats;
	public float random;
	private bool ullsTancats;
	
	public Parpadeo()
	{
	}
	
	public virtual void  Start()
	{
		// The eyes count as closed only when both lids render; if just one does, the first timed
		// switch blinks and shows both.
		if (parpellaEs.renderer.enabled && parpellaDr.renderer.enabled)
			ullsTancats = true;
		else
			ullsTancats = false;
	}
	
	public virtual void  Update()
	{
		if (!(Time.time <= nextParpadeo) && !ullsTancats)
			Parpadea();
		if (!(Time.time <= nextParpadeo) && ullsTancats)
			ObreUlls();
	}
	
	public virtual void  Parpadea()
	{
		parpellaEs.renderer.enabled = true;
		parpellaDr.renderer.enabled = true;
		ullsTancats = true;
		nextParpadeo = Time.time + timeUllsTancats;
	}
	
	public virtual void  ObreUlls()
	{
		parpellaEs.renderer.enabled = false;
		parpellaDr.renderer.enabled = false;
		ullsTancats = false;
		// Eyes stay open between 1 and 1 + random seconds; random = 2 gives an interval from 1 to
		// 3 seconds.
		nextParpadeo = Time.time + Random.Range(1, 1 + random);
	}

}
