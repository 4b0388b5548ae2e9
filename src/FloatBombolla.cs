/*
 * Moves a bubble upward with a sideways drift, keeps its collider off until it has risen past a
 * height and a delay has passed, and destroys it when it rises too high or shrinks below a minimum
 * size. Pop, run as a coroutine, either halves the bubble and spawns a same-size clone beside it,
 * or, when the child Bitxo is visible, drops that child and destroys the bubble. Points go through
 * the PlayerData object found by name in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FloatBombolla : MonoBehaviour
{
	public float speed;
	public float randomX;
	public float randomScale;
	public float activationYPos = 2;
	public float destructionYPos = 6;
	public float minimumSize;
	public GameObject bombollaPrefab;
	public GameObject bombollaClone;
	public FloatBombolla bombollaCloneScript;
	public Transform bitxo;
	float reActivationTime;
	public float reActivationTimeStep;

	public PlayerData pd;

	public AudioClip petaBombollaAudio;

	public AudioClip petaBitxoAudio;

	public virtual void  Start ()
	{
		// Larger bubbles can get higher speeds: a y scale of 1 gives a speed between 0.25 and 1.
		speed = Random.Range (0.25f, transform.localScale.y);
		
		randomX = Random.Range ((-transform.localScale.x) / 2.5f, transform.localScale.x / 2.5f);
		
		reActivationTime = Time.time + reActivationTimeStep;
		
		pd = (PlayerData) GameObject.Find ("PlayerData").GetComponent ("PlayerData");
	}

	public virtual void  Update ()
	{
		transform.position += new Vector3 (randomX, 1.2f, 0) * speed * Time.deltaTime;
		
		if (!collider.enabled) {
			// A disabled collider, at start or after Pop, comes back only once the bubble is above
			// activationYPos and the re-activation time has passed.
			if (transform.position.y <= activationYPos || (Time.time <= reActivationTime))
				return;
			reActivationTime = Time.time + reActivationTimeStep;
			collider.enabled = true;
		} else {
			if (transform.localScale.x < minimumSize) {
				print ("Destroyed because too small");
				pd.IncreasePoints (1);
				// Smaller bubbles pop at a higher pitch: scale 0.5 gives pitch 1, scale 0.25 gives
				// 1.5.
				audio.pitch = (2 - transform.localScale.x * 2);
				audio.PlayOneShot (petaBombollaAudio);
				Destroy (gameObject, 0.05f);
				// Off until it goes, so the frames before the delayed destroy do not score it again.
				enabled = false;
				
			}
			if (transform.position.y <= destructionYPos)
				return;
			Destroy (transform.gameObject);
		}
	}

	public virtual IEnumerator  Pop ()
	{
		collider.enabled = false;
		
		bitxo = transform.Find ("Bitxo");
		if (!bitxo.renderer.enabled) {
			if (transform.localScale.x > minimumSize) {
				print ("pop from bombolla");
				transform.localScale = new Vector3 (transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z / 2);
				bombollaClone = (GameObject) Instantiate (bombollaPrefab);
				bombollaClone.transform.localScale = transform.localScale;
				bombollaClone.transform.position = transform.position;
				// Both halves move apart by half the new width, so they end up side by side; the
				// original then drifts only to the left.
				Vector3 position = transform.position;
				position.x = transform.position.x - transform.localScale.x / 2;
				transform.position = position;
				Vector3 clonePosition = bombollaClone.transform.position;
				clonePosition.x = bombollaClone.transform.position.x + transform.localScale.x / 2;
				bombollaClone.transform.position = clonePosition;
				randomX = Random.Range (-transform.localScale.x / 2.5f, -0.01f);
				audio.pitch = (2 - transform.localScale.x * 2);
				audio.PlayOneShot (petaBombollaAudio);
				pd.IncreasePoints (1);
			}
		} else {
			// Unparenting and adding a Rigidbody lets the child fall under physics on its own
			// until it is destroyed.
			bitxo.parent = null;
			bitxo.gameObject.AddComponent (typeof(Rigidbody));
			Destroy (bitxo.gameObject, 0.7f);
			Destroy (transform.gameObject);
			pd.DecreasePoints (10);
			audio.pitch = (3 - transform.localScale.x * 2);
			audio.PlayOneShot (petaBitxoAudio);
		}
		yield return new WaitForSeconds (1);
		collider.enabled = true;
	}

	public virtual void  ShowBitxu ()
	{
		bitxo = transform.Find ("Bitxo");
		bitxo.renderer.enabled = true;
	}

	public virtual void  Main ()
	{
	}
}
