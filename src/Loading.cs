/*
 * Keeps a loading object fixed in front of the main camera and performs delayed scene loads. Every
 * Update recomputes the z offset desfase from the camera's field of view, then Colocat parents
 * this object under the current main camera at that local offset, turned 180 degrees about y.
 * Callers call SetVisible(true) first and then start the LoadLevel coroutine, which waits one
 * second before Application.LoadLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Loading : MonoBehaviour
{
	public GameObject targetCamera;

	public GameObject pauseWindow;

	public PauseWindow pauseWindowScript;

	public GameObject playerData;

	public PlayerData playerDataScript;

	private Vector3 desfase;

	public Loading()
	{
	}

	public virtual void Awake()
	{
		targetCamera = Camera.main.transform.gameObject;
	}

	public virtual void Start()
	{
		desfase = new Vector3(0f, 0f, 2f);
		if (playerData)
		{
			playerDataScript = playerData.GetComponent("PlayerData") as PlayerData;
			playerDataScript.show = true;
		}
		pauseWindow = GameObject.Find("PauseWindow");
		if (pauseWindow)
		{
			pauseWindowScript = pauseWindow.GetComponent("PauseWindow") as PauseWindow;
		}
		playerData = GameObject.Find("playerData");
	}

	public virtual void Update()
	{
		// Example: a field of view of 60 gives (90 - 60) / 15 = 2 units. A wider view brings the
		// object closer, and any view above 90 makes the offset negative.
		desfase.z = (90 - Camera.main.fieldOfView) / 15;
		Colocat();
	}

	public virtual IEnumerator LoadLevel(string levelToLoad)
	{
		targetCamera = Camera.main.transform.gameObject;
		if (pauseWindow)
		{
			pauseWindowScript.showButton = false;
		}
		// The position is set at once so the object is in place before the one-second wait; Update
		// keeps re-placing it afterwards.
		transform.position = targetCamera.transform.position + desfase;
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(levelToLoad);
	}

	public virtual void Colocat()
	{
		targetCamera = Camera.main.transform.gameObject;
		transform.parent = targetCamera.transform;
		transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		transform.localPosition = desfase;
	}

	public virtual void SetVisible(bool onOff)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GetComponentsInChildren(typeof(Renderer)));
		while (enumerator.MoveNext())
		{
			Renderer renderer = (Renderer)enumerator.Current;
			renderer.enabled = onOff;
		}
		if (onOff)
		{
			targetCamera.camera.cullingMask = 512;
		}
	}

	public virtual void Main()
	{
	}
}
