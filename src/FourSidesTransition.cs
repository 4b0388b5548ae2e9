/*
 * Animates four panels between their scene start positions and a shared end value of 0.5 to cover
 * or uncover the view, optionally fading an audio source. Calling Fade sets the flag that Update
 * checks; on the first such frame Prepare snaps the panels to the starting end of the chosen mode
 * and fixes the stop time, then each frame moves them toward the other end. Once duration has
 * passed, StopFading can load a level.
 */
using UnityEngine;

[System.Serializable]
public class FourSidesTransition : MonoBehaviour
{
	public FadeModes fadeMode = FadeModes.FadeIn;

	public float speed = 0.1f;

	public float duration = 2;

	public bool loadLevel;

	/// <summary>
	/// Guards against calling LoadLevel again, since Update keeps calling StopFading every frame
	/// after the stop time.
	/// </summary>
	bool loadingLevel;

	public string level;

	public bool fadeAudio;

	public GameObject audioObject;

	public GameObject cuadreLeft;

	public GameObject cuadreRight;

	public GameObject cuadreTop;

	public GameObject cuadreBottom;

	public bool fade;

	/// <summary>
	/// Set once by Prepare and never cleared here, so the snap and the stop time happen only for
	/// the first fade of this instance.
	/// </summary>
	bool prepared;

	float cuadreLeftStartX;

	float cuadreRightStartX;

	float cuadreTopStartY;

	float cuadreBottomStartY;

	float cuadreLeftEndX;

	float cuadreRightEndX;

	float cuadreTopEndY;

	float cuadreBottomEndY;

	float stopFadingTime;

	public virtual void  Start ()
	{
		cuadreLeftStartX = cuadreLeft.transform.position.x;
		cuadreRightStartX = cuadreRight.transform.position.x;
		cuadreTopStartY = cuadreTop.transform.position.y;
		cuadreBottomStartY = cuadreBottom.transform.position.y;
		
		cuadreLeftEndX = 0.5f;
		cuadreRightEndX = 0.5f;
		cuadreTopEndY = 0.5f;
		cuadreBottomEndY = 0.5f;
	}

	public virtual void  Update ()
	{
		if (fade) {
			Prepare ();
			if (fadeMode == FadeModes.FadeIn) {
				FadeIn ();
			} else if (fadeMode == FadeModes.FadeOut) {
				FadeOut ();
			}
			if (Time.time <= stopFadingTime)
				return;
			StopFading ();
		}
	}

	public virtual void  FadeIn ()
	{
		Vector3 leftPosition = cuadreLeft.transform.position;
		// The Lerp factor is Time.time times speed, clamped to 1, and each step starts from the
		// current position; with speed 0.1, at Time.time 5 the panel covers half the remaining
		// distance per frame, and from Time.time 10 on it lands on the target at once.
		leftPosition.x = Mathf.Lerp (cuadreLeft.transform.position.x, this.cuadreLeftEndX, Time.time * speed);
		cuadreLeft.transform.position = leftPosition;
		Vector3 rightPosition = cuadreRight.transform.position;
		rightPosition.x = Mathf.Lerp (cuadreRight.transform.position.x, this.cuadreRightEndX, Time.time * speed);
		cuadreRight.transform.position = rightPosition;
		Vector3 topPosition = cuadreTop.transform.position;
		topPosition.y = Mathf.Lerp (cuadreTop.transform.position.y, this.cuadreTopEndY, Time.time * speed);
		cuadreTop.transform.position = topPosition;
		Vector3 bottomPosition = cuadreBottom.transform.position;
		bottomPosition.y = Mathf.Lerp (cuadreBottom.transform.position.y, this.cuadreBottomEndY, Time.time * speed);
		cuadreBottom.transform.position = bottomPosition;
		if (fadeAudio)
			audioObject.audio.volume = Mathf.Lerp (audioObject.audio.volume, 0, Time.time * speed);
	}

	public virtual void  FadeOut ()
	{
		Vector3 leftPosition = cuadreLeft.transform.position;
		leftPosition.x = Mathf.Lerp (cuadreLeft.transform.position.x, this.cuadreLeftStartX, Time.time * speed);
		cuadreLeft.transform.position = leftPosition;
		Vector3 rightPosition = cuadreRight.transform.position;
		rightPosition.x = Mathf.Lerp (cuadreRight.transform.position.x, this.cuadreRightStartX, Time.time * speed);
		cuadreRight.transform.position = rightPosition;
		Vector3 topPosition = cuadreTop.transform.position;
		topPosition.y = Mathf.Lerp (cuadreTop.transform.position.y, this.cuadreTopStartY, Time.time * speed);
		cuadreTop.transform.position = topPosition;
		Vector3 bottomPosition = cuadreBottom.transform.position;
		bottomPosition.y = Mathf.Lerp (cuadreBottom.transform.position.y, this.cuadreBottomStartY, Time.time * speed);
		cuadreBottom.transform.position = bottomPosition;
		if (fadeAudio)
			audioObject.audio.volume = Mathf.Lerp (audioObject.audio.volume, 1, Time.time * speed);
	}

	public virtual void  Prepare ()
	{
		if (prepared)
			return;
		// Fade in starts from the recorded start positions and fade out from the 0.5 end
		// positions, so each mode moves away from where it begins.
		if (fadeMode == FadeModes.FadeIn) {
			Vector3 leftPosition = cuadreLeft.transform.position;
			leftPosition.x = cuadreLeftStartX;
			cuadreLeft.transform.position = leftPosition;
			Vector3 rightPosition = cuadreRight.transform.position;
			rightPosition.x = cuadreRightStartX;
			cuadreRight.transform.position = rightPosition;
			Vector3 topPosition = cuadreTop.transform.position;
			topPosition.y = cuadreTopStartY;
			cuadreTop.transform.position = topPosition;
			Vector3 bottomPosition = cuadreBottom.transform.position;
			bottomPosition.y = cuadreBottomStartY;
			cuadreBottom.transform.position = bottomPosition;
		} else if (fadeMode == FadeModes.FadeOut) {
			Vector3 leftPosition = cuadreLeft.transform.position;
			leftPosition.x = cuadreLeftEndX;
			cuadreLeft.transform.position = leftPosition;
			Vector3 rightPosition = cuadreRight.transform.position;
			rightPosition.x = cuadreRightEndX;
			cuadreRight.transform.position = rightPosition;
			Vector3 topPosition = cuadreTop.transform.position;
			topPosition.y = cuadreTopEndY;
			cuadreTop.transform.position = topPosition;
			Vector3 bottomPosition = cuadreBottom.transform.position;
			bottomPosition.y = cuadreBottomEndY;
			cuadreBottom.transform.position = bottomPosition;
		}
		// Duration is counted from the first frame of the fade, not from the call to Fade.
		stopFadingTime = Time.time + duration;
		prepared = true;
	}

	public virtual void  StopFading ()
	{
		if (loadLevel && !loadingLevel) {
			Application.LoadLevel (level);
			loadingLevel = true;
		}
	}

	public virtual void  Fade ()
	{
		fade = true;
	}

	public virtual void  Main ()
	{
	}
}
