/*
 * Fires repeated flashes while flashing is set: each flash replays the animation and jumps to a
 * random spot within maxXRange and maxYRange of the start position, and the light intensity
 * follows the animation's progress.
 */
using UnityEngine;
using System;

[Serializable]
public class Flashes : MonoBehaviour {
		
		private Vector3 originalPos;
		public float maxXRange;
		public float maxYRange;
		public float timeBetween;
		public bool flashing;
		private bool flashed;
		public float nextFlashRandom;
		private float nextFlash;
		public float lightIntensity;
		private Light flashLight;
		
		public virtual  void  Start () {
				originalPos = transform.position;
				flashed = false;
				flashLight = transform.Find("Light").gameObject.light;
		}

		public virtual  void  Update () {
				if (flashing) {
						if (!flashed) {
								
								// The next flash comes timeBetween plus up to nextFlashRandom
								// seconds later; e.g. 2 and 1 give a gap of between 2 and 3
								// seconds.
								nextFlash = Time.time + timeBetween + UnityEngine.Random.value * nextFlashRandom;
								animation.Rewind();
								animation.Play();
								
								transform.position = originalPos;
								Vector3 flashPosition = transform.position;
								flashPosition.x = flashPosition.x + UnityEngine.Random.Range(-maxXRange, maxXRange);
								flashPosition.y = flashPosition.y + UnityEngine.Random.Range(-maxYRange, maxYRange);
								transform.position = flashPosition;
								flashed = true;
						} else if (!(Time.time <= nextFlash)) {
								flashed = false;
						}
						flashLight.intensity = animation["Take 001"].normalizedTime * lightIntensity;
				}
		}
}
