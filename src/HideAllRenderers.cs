/*
 * On start, enables or hides every renderer on this object and its children according to show.
 */
using UnityEngine;

[System.Serializable]
public class HideAllRenderers : MonoBehaviour
{
	public bool show;

	public virtual void  Start ()
	{
		Component[] renderers = GetComponentsInChildren (typeof(Renderer));
		Renderer rendererComponent;
		int index = 0;
		for (int count = renderers.Length; index < count; index++) {
			rendererComponent = (Renderer) renderers [index];
			rendererComponent.enabled = show;
		}
	}

	public virtual void  Main ()
	{
	}
}
