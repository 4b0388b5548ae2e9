/*
 * Moves the camera it sits on by easing it toward an invisible target cube. One-finger touch or
 * left-mouse drags shift the target along x, and a two-finger pinch shifts it along z. Start makes
 * the cube at the camera's pose and finds the ScreenPrints object. Update saves the drag or pinch
 * start point together with the camera's position at that moment, the Slide and Pinch methods
 * offset the target from that saved position within the max boundary transforms, and LerpCamera
 * closes part of the gap every frame. The boundary transforms are public fields, so they must be
 * assigned before any input arrives.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class MoveStreetCamera : MonoBehaviour
{
	public Transform maxLeft;

	public Transform maxRight;

	public Transform maxFront;

	public Transform maxBack;

	public Transform maxTop;

	public Transform maxBottom;

	private Touch touch;

	private Touch pinchTouch;

	private Touch pinchTouchB;

	private Vector2 firstInputPosition;

	private Vector2 firstPinchInputPosition;

	private Vector2 firstPinchInputPositionB;

	private Vector2 lastInputPosition;

	private Vector2 currentInputPosition;

	private Vector2 currentPinchInputPosition;

	private Vector2 currentPinchInputPositionB;

	private Vector2 finalInputPosition;

	private bool firstTouchInputSet;

	private bool firstMouseInputSet;

	private bool firstPinchInputSet;

	private float firstPinchDistance;

	private float currentPinchDistance;

	private Transform cameraInitialTransform;

	/// <summary>
	/// Position the camera had when the current drag or pinch began; both x and z offsets are
	/// measured from it.
	/// </summary>
	private Vector3 cameraStartMovingPosition;

	/// <summary>
	/// Current drag offset along x in world units.
	/// </summary>
	private float desfaseSlide;

	public GameObject targetTransform;

	/// <summary>
	/// Left at 0 unless Start sets it, which it does; it is the per-second ease rate used by
	/// LerpCamera.
	/// </summary>
	private float velocitatCamera;

	private ScreenPrints sp;

	public MoveStreetCamera()
	{
	}

	public virtual void Start()
	{
		// A "ScreenPrints" object must exist in the scene, or this line throws; PinchCamera prints
		// through sp.
		sp = GameObject.Find("ScreenPrints").GetComponent("ScreenPrints") as ScreenPrints;
		cameraInitialTransform = transform;
		targetTransform = GameObject.CreatePrimitive(PrimitiveType.Cube);
		targetTransform.name = "TargetTransform";
		targetTransform.transform.position = cameraInitialTransform.position;
		targetTransform.transform.eulerAngles = cameraInitialTransform.eulerAngles;
		targetTransform.transform.localScale = cameraInitialTransform.localScale;
		targetTransform.renderer.enabled = false;
		targetTransform.collider.enabled = false;
		// Raising a non-positive rate to 1 keeps LerpCamera from never moving the camera.
		if (!(velocitatCamera > 0))
		{
			velocitatCamera = 1;
		}
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.touchCount == 1)
			{
				touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began && !firstTouchInputSet)
				{
					firstInputPosition = touch.position;
					firstTouchInputSet = true;
					cameraStartMovingPosition = transform.position;
				}
				lastInputPosition = currentInputPosition;
				currentInputPosition = touch.position;
				SlideCamera();
			}
			else if (Input.touchCount >= 2)
			{
				pinchTouch = Input.GetTouch(0);
				pinchTouchB = Input.GetTouch(1);
				// The pinch start is captured once, and stays until every finger lifts, so all
				// zoom is measured against the spacing at the start.
				if (!firstPinchInputSet)
				{
					firstPinchInputPosition = pinchTouch.position;
					firstPinchInputPositionB = pinchTouchB.position;
					firstPinchInputSet = true;
					cameraStartMovingPosition = transform.position;
				}
				currentPinchInputPosition = pinchTouch.position;
				currentPinchInputPositionB = pinchTouchB.position;
				PinchCamera();
			}
		}
		else
		{
			// When no fingers remain, both flags clear so that the next gesture takes a new start
			// point.
			finalInputPosition = touch.position;
			firstTouchInputSet = false;
			firstPinchInputSet = false;
		}
		if (Input.GetMouseButton(0))
		{
			if (!firstMouseInputSet)
			{
				firstInputPosition = Input.mousePosition;
				firstMouseInputSet = true;
				cameraStartMovingPosition = transform.position;
			}
			lastInputPosition = currentInputPosition;
			currentInputPosition = Input.mousePosition;
			SlideCameraMouse();
		}
		else
		{
			firstMouseInputSet = false;
			finalInputPosition = Input.mousePosition;
		}
		LerpCamera();
	}

	public virtual void SlideCameraMouse()
	{
		float inputDelta = firstInputPosition.x - currentInputPosition.x;
		float currentX = cameraStartMovingPosition.x + desfaseSlide;
		// Example: a 50-pixel leftward drag on a 950-wide screen gives 50 / -15, or about -3.3
		// units, so the target moves left.
		desfaseSlide = inputDelta / -25;
		if (Screen.width < 900)
		{
			desfaseSlide = inputDelta / -10;
		}
		if (Screen.width > 900 && Screen.width < 1000)
		{
			desfaseSlide = inputDelta / -15;
		}
		// Updates only while currentX, based on last frame's offset, is strictly inside maxLeft
		// and maxRight.
		if (!(currentX <= maxLeft.position.x))
		{
			if (!(currentX >= maxRight.position.x))
			{
				Vector3 position = targetTransform.transform.position;
				position.x = cameraStartMovingPosition.x + desfaseSlide;
				targetTransform.transform.position = position;
			}
		}
	}

	public virtual void SlideCamera()
	{
		// The touch version repeats the mouse calculation exactly.
		float inputDelta = firstInputPosition.x - currentInputPosition.x;
		float currentX = cameraStartMovingPosition.x + desfaseSlide;
		desfaseSlide = inputDelta / -25;
		if (Screen.width < 900)
		{
			desfaseSlide = inputDelta / -10;
		}
		if (Screen.width > 900 && Screen.width < 1000)
		{
			desfaseSlide = inputDelta / -15;
		}
		if (!(currentX <= maxLeft.position.x))
		{
			if (!(currentX >= maxRight.position.x))
			{
				Vector3 position = targetTransform.transform.position;
				position.x = cameraStartMovingPosition.x + desfaseSlide;
				targetTransform.transform.position = position;
			}
		}
	}

	public virtual void PinchCamera()
	{
		firstPinchDistance = Vector2.Distance(firstPinchInputPosition, firstPinchInputPositionB);
		currentPinchDistance = Vector2.Distance(currentPinchInputPosition, currentPinchInputPositionB);
		// Nothing happens until the finger spacing differs from the spacing at pinch start.
		if (firstPinchDistance != currentPinchDistance)
		{
			// Spreading the fingers from 200 to 300 pixels apart gives (200 - 300) / 50 = -2, so
			// targetZ falls by 2 units.
			float pinchDelta = firstPinchDistance - currentPinchDistance;
			float zoomOffset = pinchDelta / 50;
			sp.Print("Pinching...", 2);
			float targetZ = cameraStartMovingPosition.z + zoomOffset;
			// z is applied only when strictly between maxFront and maxBack, so maxFront must sit
			// at a lower z than maxBack for any pinch to take effect.
			if (!(targetZ <= maxFront.position.z))
			{
				if (!(targetZ >= maxBack.position.z))
				{
					Vector3 position = targetTransform.transform.position;
					position.z = targetZ;
					targetTransform.transform.position = position;
				}
			}
		}
	}

	public virtual void LerpCamera()
	{
		// The ease factor is velocitatCamera * deltaTime; at 30 fps and rate 1, about 3.3% of the
		// gap is covered per frame.
		camera.transform.position = Vector3.Lerp(camera.transform.position, targetTransform.transform.position, velocitatCamera * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
