/*
 * Draws a centred message panel while show is true. The text button or the empty 50x50 button at
 * the top-right corner calls Close, which sends "Enable" to invoker and hides the panel.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class MessageWindow : MonoBehaviour
{
	public bool show;

	public GUISkin skin;

	public Texture2D texture;

	public string message;

	public float letterSize;

	private Rect rect;

	public GameObject invoker;

	public MessageWindow()
	{
		message = "Our messege here";
	}

	public virtual void OnGUI()
	{
		GUI.skin = skin;
		GUI.depth = 1;
		if (show)
		{
			rect = new Rect(Screen.width / 2 - texture.width / 2, Screen.height / 2 - texture.height / 2, texture.width, texture.height);
			GUI.BeginGroup(rect);
			GUI.DrawTexture(new Rect(0f, 0f, texture.width, texture.height), texture);
			// The button is as wide as the message length times letterSize and is centred; 10
			// characters at size 20 on a 400-wide texture gives x = 100 and width 200.
			if (GUI.Button(new Rect(texture.width / 2 - message.Length * letterSize / 2, letterSize / 2, message.Length * letterSize, letterSize * 2), message))
			{
				Close();
			}
			if (GUI.Button(new Rect(texture.width - 50, 0f, 50f, 50f), string.Empty))
			{
				Close();
			}
			GUI.EndGroup();
		}
	}

	public virtual void Close()
	{
		invoker.SendMessage("Enable");
		show = false;
	}

	public virtual void Main()
	{
	}
}
