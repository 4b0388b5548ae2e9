/*
 * Pans the camera it sits on sideways from one-finger touch or left-mouse drags, easing it toward
 * an invisible target cube instead of moving it directly. Start makes that cube at the camera's
 * pose and looks up six boundary objects by name. Update records where a drag began and where the
 * camera was at that moment; the Slide methods set the target's x from the drag distance, and
 * LerpCamera moves the camera part of the way to the target every frame. Two-finger input records
 * the start and current pinch positions and calls PinchCamera.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class MoveCameraHabitacio : MonoBehaviour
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
	/// Camera position captured when a touch, mouse press or pinch begins; slide offsets are added
	/// to this, not to the camera's current position.
	/// </summary>
	private Vector3 cameraStartMovingPosition;

	/// <summary>
	/// Horizontal offset in world units produced by the current drag, measured from
	/// cameraStartMovingPosition.
	/// </summary>
	private float desfaseSlide;

	public GameObject targetTransform;

	/// <summary>
	/// Private and not set anywhere else, so it is 0 until Start raises it to 1; it scales the
	/// per-frame ease factor.
	/// </summary>
	private float velocitatCamera;

	private ScreenPrints sp;

	public MoveCameraHabitacio()
	{
	}

	public virtual void Start()
	{
		// This holds a reference to the live transform, so the cube copies its values only once,
		// here.
		cameraInitialTransform = transform;
		targetTransform = GameObject.CreatePrimitive(PrimitiveType.Cube);
		targetTransform.name = "TargetTransform";
		targetTransform.transform.position = cameraInitialTransform.position;
		targetTransform.transform.eulerAngles = cameraInitialTransform.eulerAngles;
		targetTransform.transform.localScale = cameraInitialTransform.localScale;
		// With renderer and collider off, the cube can't be seen or hit and serves only as a
		// position target.
		targetTransform.renderer.enabled = false;
		targetTransform.collider.enabled = false;
		if (!(velocitatCamera > 0))
		{
			velocitatCamera = 1;
		}
		// Each named object must exist in the scene; otherwise .transform on the null result
		// throws and the rest of Start does not run.
		maxLeft = GameObject.Find("maxLeft").transform;
		maxRight = GameObject.Find("maxRight").transform;
		maxTop = GameObject.Find("maxTop").transform;
		maxBottom = GameObject.Find("maxBottom").transform;
		maxFront = GameObject.Find("maxFront").transform;
		maxBack = GameObject.Find("maxBack").transform;
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.touchCount == 1)
			{
				touch = Input.GetTouch(0);
				// The start point is taken only on a Began touch while no drag is active; the flag
				// stays set until all fingers lift.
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
			// With no fingers down, the flags reset so that the next touch or pinch records a
			// fresh start point.
			finalInputPosition = touch.position;
			firstTouchInputSet = false;
			firstPinchInputSet = false;
		}
		// Mouse handling runs in the same frame as touch handling, not instead of it.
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
		// currentX uses the previous frame's desfaseSlide, because it is read before the
		// recalculation below.
		float currentX = cameraStartMovingPosition.x + desfaseSlide;
		// Dragging right makes inputDelta negative, so the target moves right. A 100-pixel drag
		// gives 100/25 = 4 units on a 1024-wide screen and 10 units on an 800-wide one.
		desfaseSlide = inputDelta / -25;
		if (Screen.width < 900)
		{
			desfaseSlide = inputDelta / -10;
		}
		if (Screen.width > 900 && Screen.width < 1000)
		{
			desfaseSlide = inputDelta / -15;
		}
		// The target moves only while currentX lies strictly between maxLeft and maxRight;
		// otherwise this frame's update is skipped.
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
		// Same calculation as SlideCameraMouse, fed by the single touch position.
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
	}

	public virtual void LerpCamera()
	{
		// Each frame covers velocitatCamera * 2 * deltaTime of the remaining gap; at 60 fps and
		// velocitatCamera 1 that is about 3.3%, so the camera eases in rather than snapping.
		camera.transform.position = Vector3.Lerp(camera.transform.position, targetTransform.transform.position, velocitatCamera * 2 * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
