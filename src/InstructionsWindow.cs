/*
 * Draws a scrollable, full-screen instructions page with Unity's immediate-mode GUI while `show`
 * is true. Start splits two localized texts on '#' into paragraph and callout strings. Update
 * turns a one-finger drag into a target vertical offset clamped between -instructionsHeight and 0,
 * and LateUpdate eases the current offset toward it. OnGUI picks a skin and scale from the screen
 * width, then lays out five paragraphs with their illustrations inside a group shifted by that
 * offset. Either back button calls BackClicked, which sends "Enable" to `caller` and hides the
 * page.
 */
using UnityEngine;

[System.Serializable]
public class InstructionsWindow : MonoBehaviour {

	public GUISkin vGUISkin;

	public bool show;

	public GUISkin smallSkin;
	Rect instructionsRect;

	/// <summary>
	/// Set in OnGUI to 0.6 below mediumScreen and to 1 otherwise. It only ever holds those two
	/// literals, so the exact `scale == 1` test in OnGUI reliably picks the layout branch.
	/// </summary>
	float scale = 1;

	/// <summary>
	/// Pixel-width thresholds compared with Screen.width in OnGUI. The medium and big ranges set
	/// the same skin and scale.
	/// </summary>
	public float mediumScreen;
	public float bigScreen;

	/// <summary>
	/// Divisors for scaleX and scaleY in Update. For example, a 1536-pixel-wide screen with a
	/// design width of 768 gives scaleX = 2.
	/// </summary>
	public float designScreenWidth;
	public float designScreenHeight;

	/// <summary>
	/// How far the content may scroll up. Update keeps instructionsDestY within
	/// [-instructionsHeight, 0].
	/// </summary>
	public float instructionsHeight;

	public float instructionsMargins;

	/// <summary>
	/// Current vertical offset of the scroll group. LateUpdate eases it toward instructionsDestY,
	/// and it is copied into startTouchInstructionsY when a touch begins.
	/// </summary>
	public float instructionsY;
	public float startTouchInstructionsY;
	public float instructionsDestY;
	/// <summary>
	/// Vertical spacing unit used for all paragraph gaps. YPoint is the running layout cursor that
	/// OnGUI resets and advances on every call.
	/// </summary>
	public float parrafoHeight;
	public float YPoint;
	/// <summary>
	/// Multiplier on deltaTime for the Lerp in LateUpdate. At 60 fps with scrollSpeed 10, each
	/// frame covers about 16% of the remaining gap.
	/// </summary>
	public float scrollSpeed;

	Rect scrollRect;
	float scaleX = 1;
	float scaleY = 1;

	/// <summary>
	/// OnGUI reads instruction indexes 0 to 4 and bubble indexes 0, 1, 2, 5, 6 and 7. The texts
	/// therefore need at least 5 and 8 '#'-separated segments, or drawing throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string[] splittedInstructions;
	public string[] splittedBubbles;

	public Vector2 startTouchPos;
	public Vector2 currentTouchPos;
	public float touchesDistance;

	/// <summary>
	/// Receives the "Enable" message when either back button is pressed. It must be assigned before
	/// BackClicked runs.
	/// </summary>
	public GameObject caller;

	/// <summary>
	/// OnGUI overwrites the width and y of these paragraph rects on every call, and the x of
	/// parrafoCRect. Their other fields come from the inspector.
	/// </summary>
	public Rect parrafoARect;

	public Rect parrafoBRect;

	public Rect parrafoCRect;

	public Rect parrafoDRect;

	public Rect parrafoERect;

	public Texture2D fondoTexture;

	public Texture2D playerNameTexture;

	public Texture2D selectPlayerTexture;

	public Texture2D playTexture;

	public Texture2D eatTexture;

	public Texture2D combTexture;

	public Texture2D sleepTexture;

	public Texture2D pauseButtonTexture;

	public Texture2D optionsWindowTexture;

	public Texture2D mansionTexture;

	public Texture2D studioTexture;

	public Texture2D stylingTexture;

	public Texture2D vippetSelectionTexture;

	public Texture2D btnBackTexture;

	public Texture2D fletxaEsTexture;

	public Texture2D ARTexture;

	public Texture2D peluScreenTexture;

	void Start()
	{
		// Split keeps empty segments, so "a##b" yields three entries and the indexes stay aligned
		// with the '#' positions.
		splittedInstructions = Languages.GetText("Instructions").Split('#');
		splittedBubbles = Languages.GetText("Instructions bubbles").Split('#');
	}
	
	void Update()
	{
		// Narrow screens get 4% less horizontal scale. For example, 800 / 1024 * 0.96 = 0.75.
		if(Screen.width < 1024)
			scaleX = (Screen.width/designScreenWidth)*0.96f;
		else 
			scaleX = (Screen.width/designScreenWidth);

		scaleY = Screen.height/designScreenHeight;

		// Only the first touch is read, so a second finger has no effect on scrolling.
		if(Input.touchCount > 0)
		{
			Touch l_TouchZero = Input.GetTouch(0);

			// A new touch records the anchor point and current offset, and resets the distance so
			// the target equals the present position.
			if(l_TouchZero.phase == TouchPhase.Began)
			{
				startTouchPos = l_TouchZero.position;
				startTouchInstructionsY = instructionsY;
				touchesDistance = 0;
			}
			else
			{
				currentTouchPos = l_TouchZero.position;

				// The distance is Euclidean, so sideways motion also scrolls. Touch y grows
				// upward, so an upward drag makes the distance negative and moves content up. For
				// example, start (100,200) to (100,260) gives -60.
				touchesDistance = Vector2.Distance (startTouchPos, currentTouchPos);
				if(currentTouchPos.y > startTouchPos.y)
				{
					touchesDistance *= -1;
				}
			}
		}

		// This runs every frame, even with no touch, so after release the target keeps the last
		// drag's value.
		instructionsDestY = startTouchInstructionsY+touchesDistance;

		// Clamp. For example, with instructionsHeight 2000, a target of -2500 becomes -2000 and a
		// target of 30 becomes 0.
		if(instructionsDestY < -instructionsHeight)
		{
			instructionsDestY = -instructionsHeight;
		}

		if(instructionsDestY > 0)
		{
			instructionsDestY = 0;
		}
	}

	void LateUpdate()
	{
		// Lerp clamps its factor to 1, so when deltaTime * scrollSpeed reaches 1 the offset jumps
		// straight to the target. This runs even while the page is hidden.
		instructionsY = Mathf.Lerp(instructionsY, instructionsDestY, (Time.deltaTime)*scrollSpeed);
	}
	
	void OnGUI()
	{
		// While hidden nothing is drawn, but Update and LateUpdate still track touches and move
		// the offset.
		if(show)
		{
			if(Screen.width < mediumScreen)
			{
				Debug.LogWarning("Using small skin");
				GUI.skin = smallSkin;
				scale = 0.6f;
			} 
			else if(Screen.width >= mediumScreen && Screen.width < bigScreen)
			{
				Debug.LogWarning("Using medium skin");
				GUI.skin = vGUISkin;
				scale = 1;
			} 
			else if(Screen.width >= bigScreen)
			{
				Debug.LogWarning("Using big skin");
				GUI.skin = vGUISkin;
				scale = 1;
			}
			// In IMGUI, lower depth draws on top, so this page sits beneath OnGUI scripts that use
			// a smaller depth.
			GUI.depth = 1;

			instructionsRect = new Rect(0,0,Screen.width,Screen.height);
			
			GUI.DrawTexture(instructionsRect, fondoTexture);
			
			// All coordinates inside the group are relative to this origin, which moves up as
			// instructionsY goes negative. Anything past five screen heights is clipped.
			scrollRect = new Rect(instructionsMargins,instructionsY+instructionsMargins,Screen.width-instructionsMargins-10,Screen.height*5);
			GUI.BeginGroup(scrollRect);

			if(scale == 1)
			{

				// Widths are recomputed on each call so the paragraphs follow screen resizes.
				parrafoARect.width = Screen.width-instructionsMargins-20;
				
				parrafoBRect.width = Screen.width-instructionsMargins-20;
				
				parrafoCRect.width = Screen.width-instructionsMargins-20;
				
				parrafoDRect.width = Screen.width-instructionsMargins-20;
				
				parrafoERect.width = Screen.width-instructionsMargins-20;


				// GUI.Button returns true only on the event in which the click is released over
				// it.
				if(GUI.Button(new Rect(instructionsMargins,instructionsMargins,btnBackTexture.width,btnBackTexture.height),btnBackTexture))
				{
					BackClicked();
				}
				
				GUI.Label(new Rect(instructionsMargins+50,instructionsMargins+9,btnBackTexture.width,btnBackTexture.height),Languages.GetText("Back"));

				//-----------PARRAF A
				YPoint = parrafoHeight*2;

				// With parrafoHeight 40, paragraph A sits at y 80 and its images start at y 160.
				GUI.SetNextControlName("ParrafoA");
				parrafoARect.y = YPoint;
				GUI.Label(parrafoARect,splittedInstructions[0]);
				
				YPoint = parrafoARect.y+parrafoHeight*2;
				GUI.DrawTexture(new Rect(Screen.width/8,YPoint,playerNameTexture.width,playerNameTexture.height),playerNameTexture);
				GUI.DrawTexture(new Rect(Screen.width*0.5f,YPoint,selectPlayerTexture.width*0.65f,selectPlayerTexture.height*0.65f),selectPlayerTexture);

				GUI.DrawTexture(new Rect(Screen.width/7+fletxaEsTexture.width*1.25f,YPoint+fletxaEsTexture.height*1.25f,fletxaEsTexture.width,fletxaEsTexture.height),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width/7+fletxaEsTexture.width*1.5f,YPoint+fletxaEsTexture.height*0.75f-20,fletxaEsTexture.width,fletxaEsTexture.height),splittedBubbles[1]);

				// The negative width mirrors the arrow horizontally so it points the other way.
				GUI.DrawTexture(new Rect(Screen.width/7+fletxaEsTexture.width*0.25f,YPoint+fletxaEsTexture.height*2.5f,-fletxaEsTexture.width,fletxaEsTexture.height),fletxaEsTexture);
				GUI.Label(new Rect(0,YPoint+fletxaEsTexture.height*1.25f-10,fletxaEsTexture.width,fletxaEsTexture.height),splittedBubbles[0]);

				GUI.DrawTexture(new Rect(Screen.width*0.78f,YPoint+fletxaEsTexture.height*1.5f,fletxaEsTexture.width,fletxaEsTexture.height),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width*0.82f,YPoint+fletxaEsTexture.height*0.5f,fletxaEsTexture.width,fletxaEsTexture.height),splittedBubbles[2]);


				//-----------PARRAF B
				YPoint += playerNameTexture.height+parrafoHeight;

				GUI.SetNextControlName("ParrafoB");
				parrafoBRect.y = YPoint;
				GUI.Label(parrafoBRect,splittedInstructions[1]);
				
				YPoint += parrafoHeight*3;
				// `playTexture.width/2` is integer division before the multiply. For example, a
				// width of 101 gives 50 * 5 = 250 pixels left of centre.
				GUI.DrawTexture(new Rect(Screen.width/2-playTexture.width/2*5,YPoint,playTexture.width/2,playTexture.height/2),playTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-eatTexture.width/2*1.95f,YPoint,eatTexture.width/2.7f,eatTexture.height/2),eatTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-combTexture.width/2*3.9f,YPoint,combTexture.width/2,combTexture.height/2),combTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-sleepTexture.width/2*1.6f,YPoint,sleepTexture.width/2,sleepTexture.height/2),sleepTexture);

				GUI.Label(new Rect(Screen.width/2-combTexture.width/2*5,YPoint+combTexture.height/2,fletxaEsTexture.width*1.5f,fletxaEsTexture.height),splittedBubbles[5]);
				GUI.Label(new Rect(Screen.width/2-sleepTexture
				            .width/2*2.65f,YPoint+combTexture.height/2,fletxaEsTexture.width*1.5f,fletxaEsTexture.height),splittedBubbles[6]);

				//-----------PARRAF c
				GUI.SetNextControlName("ParrafoC");
				// Paragraph C shares the icon row's y but occupies the right half of the screen:
				// it starts at the centre and is half the width minus the margin.
				parrafoCRect.y = YPoint;
				parrafoCRect.x = Screen.width/2;
				parrafoCRect.width = Screen.width/2-instructionsMargins;
				GUI.Label(parrafoCRect,splittedInstructions[2]);
				
				YPoint += parrafoHeight*2;
				
				GUI.DrawTexture(new Rect(Screen.width/2-25,YPoint,pauseButtonTexture.width,pauseButtonTexture.height),pauseButtonTexture);
				YPoint += parrafoHeight;
				GUI.DrawTexture(new Rect(Screen.width/2+optionsWindowTexture.width/3-25,YPoint,optionsWindowTexture.width,optionsWindowTexture.height),optionsWindowTexture);
				GUI.DrawTexture(new Rect(Screen.width/2+fletxaEsTexture.width*1.15f -25,YPoint  - fletxaEsTexture.height,-fletxaEsTexture.width*0.75f,fletxaEsTexture.height*0.75f),fletxaEsTexture);
				GUI.DrawTexture(new Rect(Screen.width/2+optionsWindowTexture.width*1.25f -25,YPoint+fletxaEsTexture.height*3,fletxaEsTexture.width*0.75f,fletxaEsTexture.height*0.75f),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width*0.85f + 10 - 25,YPoint+fletxaEsTexture.height-10,fletxaEsTexture.width,fletxaEsTexture.height),splittedBubbles[7]);
				
				//-----------PARRAF D
				YPoint += optionsWindowTexture.height/2+parrafoHeight*3;

				// Paragraph D is narrowed to the left half so the two screenshots drawn next can
				// sit to its right.
				GUI.SetNextControlName("ParrafoD");
				parrafoDRect.y = YPoint;
				parrafoDRect.width = Screen.width/2;
				GUI.Label(parrafoDRect,splittedInstructions[3]);
				
				// These screenshots hang at fixed offsets below D's top, and the second one sits
				// 200 pixels lower.
				GUI.DrawTexture(new Rect(Screen.width/2+100,YPoint,ARTexture.width*0.4f,ARTexture.height*0.4f),ARTexture);
				GUI.DrawTexture(new Rect(Screen.width/2+100,YPoint+200,peluScreenTexture.width*0.7f,peluScreenTexture.height*0.7f),peluScreenTexture);
				
				//-----------PARRAF E
				YPoint += parrafoHeight*9;

				// Paragraph E starts nine spacing units below D, which leaves room for the
				// screenshots beside D.
				GUI.SetNextControlName("ParrafoE");
				parrafoERect.y = YPoint;
				GUI.Label(parrafoERect,splittedInstructions[4]);
				
				YPoint += parrafoHeight*2;
				
				GUI.DrawTexture(new Rect(Screen.width/2-mansionTexture.width*4.5f +20,YPoint,mansionTexture.width,mansionTexture.height),mansionTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-studioTexture.width*3.5f+20,YPoint,studioTexture.width,studioTexture.height),studioTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-stylingTexture.width*2.45f+20,YPoint,stylingTexture.width,stylingTexture.height),stylingTexture);
			
				YPoint += stylingTexture.height+parrafoHeight;

				
				// A second back button follows the last image row, so the page can be left from
				// its end without scrolling back up.
				if(GUI.Button(new Rect(instructionsMargins,YPoint,btnBackTexture.width,btnBackTexture.height),btnBackTexture))
				{
					BackClicked();
				}
				
				GUI.Label(new Rect(instructionsMargins+50,YPoint+9,btnBackTexture.width,btnBackTexture.height),Languages.GetText("Back"));
			
			}
			else
			{
				print("SmallInstruccs");
				
				// The small layout scales the margin by 0.6 and leaves a 15-pixel gutter instead
				// of 20.
				parrafoARect.width = Screen.width-instructionsMargins*scale-15;
				
				parrafoBRect.width = Screen.width-instructionsMargins*scale-15;
				
				parrafoCRect.width = Screen.width-instructionsMargins*scale-15;
				
				parrafoDRect.width = Screen.width-instructionsMargins*scale-15;
				
				parrafoERect.width = Screen.width-instructionsMargins*scale-15;


				// The button is drawn at 1.25 * 0.6 = 0.75 of its texture size.
				if(GUI.Button(new Rect(instructionsMargins*scale,instructionsMargins*scale,btnBackTexture.width*scale*1.25f,btnBackTexture.height*scale*1.25f),btnBackTexture))
				{
					BackClicked();
				}
				
				GUI.Label(new Rect((instructionsMargins+60)*scale,(instructionsMargins+9)*scale,btnBackTexture.width*scale-instructionsMargins,btnBackTexture.height*scale),Languages.GetText("Back"));

				//-----------PARRAF A
				YPoint = parrafoHeight;
				
				GUI.SetNextControlName("ParrafoA");
				parrafoARect.y = YPoint;
				GUI.Label(parrafoARect,splittedInstructions[0]);
				
				YPoint = parrafoARect.y+parrafoHeight*1.5f;
				GUI.DrawTexture(new Rect(Screen.width/8,YPoint,playerNameTexture.width*scale,playerNameTexture.height*scale),playerNameTexture);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-10,YPoint,selectPlayerTexture.width*0.65f*scale,selectPlayerTexture.height*0.65f*scale),selectPlayerTexture);
				
				GUI.DrawTexture(new Rect(Screen.width/6+fletxaEsTexture.width*scale,YPoint+fletxaEsTexture.height*scale,fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width/2-50,YPoint-10,fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),splittedBubbles[1]);
				
				GUI.DrawTexture(new Rect(Screen.width/7+fletxaEsTexture.width*0.25f,YPoint*1.5f,-fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),fletxaEsTexture);
				GUI.Label(new Rect(0,YPoint+10,fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),splittedBubbles[0]);
				
				GUI.DrawTexture(new Rect(Screen.width*0.78f+20,YPoint+fletxaEsTexture.height*1.5f,fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width*0.82f+5,YPoint+fletxaEsTexture.height*0.5f,fletxaEsTexture.width*scale,fletxaEsTexture.height*scale),splittedBubbles[2]);
				
				
				//-----------PARRAF B
				YPoint += playerNameTexture.height*scale+parrafoHeight*scale;
				
				GUI.SetNextControlName("ParrafoB");
				parrafoBRect.y = YPoint;
				GUI.Label(parrafoBRect,splittedInstructions[1]);
				
				YPoint += parrafoHeight*4;
				GUI.DrawTexture(new Rect(Screen.width/2-playTexture.width/2*4.3f*scale,YPoint,playTexture.width/2*scale,playTexture.height/2*scale),playTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-eatTexture.width/2*1.6f*scale,YPoint,(eatTexture.width/2*scale)/1.45f,eatTexture.height/2*scale),eatTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-combTexture.width/2*3.25f*scale,YPoint,combTexture.width/2*scale,combTexture.height/2*scale),combTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-sleepTexture.width/2*1.25f*scale,YPoint,sleepTexture.width/2*scale,sleepTexture.height/2*scale),sleepTexture);
				
				GUI.Label(new Rect(Screen.width/2-combTexture.width/2-135,YPoint+combTexture.height/2*scale,fletxaEsTexture.width*0.8f,fletxaEsTexture.height),splittedBubbles[5]);
				GUI.Label(new Rect(Screen.width/2-sleepTexture.width/2-20,YPoint+combTexture.height/2*scale,fletxaEsTexture.width*0.8f,fletxaEsTexture.height),splittedBubbles[6]);
				
				//-----------PARRAF c
				GUI.SetNextControlName("ParrafoC");
				// In the small layout, paragraph C is raised 40 pixels above the icon row.
				parrafoCRect.y = YPoint-40;
				parrafoCRect.x = Screen.width/2;
				parrafoCRect.width = Screen.width/2-instructionsMargins;
				GUI.Label(parrafoCRect,splittedInstructions[2]);
				
				YPoint += parrafoHeight;
				
				GUI.DrawTexture(new Rect(Screen.width/2,YPoint,pauseButtonTexture.width*scale,pauseButtonTexture.height*scale),pauseButtonTexture);
				YPoint += parrafoHeight;
				GUI.DrawTexture(new Rect(Screen.width/2+25,YPoint+20,optionsWindowTexture.width*scale,optionsWindowTexture.height*scale),optionsWindowTexture);
				GUI.DrawTexture(new Rect(Screen.width/2+90,YPoint-fletxaEsTexture.height+10,-fletxaEsTexture.width*0.75f*scale,fletxaEsTexture.height*0.75f*scale),fletxaEsTexture);
				GUI.Label(new Rect(Screen.width-150,YPoint-50,fletxaEsTexture.width,fletxaEsTexture.height),splittedBubbles[7]);
				
				//-----------PARRAF D
				YPoint += parrafoHeight*3;
				
				GUI.SetNextControlName("ParrafoD");
				parrafoDRect.y = YPoint;
				parrafoDRect.width = Screen.width/2;
				GUI.Label(parrafoDRect,splittedInstructions[3]);
				
				GUI.DrawTexture(new Rect(Screen.width/2+50,YPoint+50,ARTexture.width*scale*0.6f,ARTexture.height*scale*0.6f),ARTexture);
				GUI.DrawTexture(new Rect(Screen.width/2+50,YPoint+250,peluScreenTexture.width*0.8f,peluScreenTexture.height*0.8f),peluScreenTexture);
				
				//-----------PARRAF E
				YPoint += parrafoHeight*8;
				
				GUI.SetNextControlName("ParrafoE");
				parrafoERect.y = YPoint;
				GUI.Label(parrafoERect,splittedInstructions[4]);
				
				YPoint += parrafoHeight*2;
				
				// The x offsets use unscaled texture widths while the drawn sizes are scaled by
				// 0.6.
				GUI.DrawTexture(new Rect(Screen.width/2-mansionTexture.width*1,YPoint,mansionTexture.width*scale,mansionTexture.height*scale),mansionTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-studioTexture.width*1.6f,YPoint,studioTexture.width*scale,studioTexture.height*scale),studioTexture);
				GUI.DrawTexture(new Rect(Screen.width/2-stylingTexture.width*2.19f,YPoint,stylingTexture.width*scale,stylingTexture.height*scale),stylingTexture);
				
				// The final back button sits one scaled spacing unit below the scaled height of
				// the styling image.
				YPoint += stylingTexture.height*scale+parrafoHeight*scale;

				
				if(GUI.Button(new Rect(instructionsMargins*scale,YPoint,btnBackTexture.width*scale*1.25f,btnBackTexture.height*scale*1.25f),btnBackTexture))
				{
					BackClicked();
				}
				
				GUI.Label(new Rect((instructionsMargins+60)*scale,YPoint+6,btnBackTexture.width*scale-instructionsMargins,btnBackTexture.height*scale),Languages.GetText("Back"));
			}
			
			// This closes the BeginGroup opened above. Both layout branches reach it, so the group
			// calls stay paired.
			GUI.EndGroup();
			
		}
	}

	/// <summary>
	/// Called by either back button and public for outside use. The `SendMessage` call uses the
	/// default RequireReceiver option, which logs an error if `caller` has no Enable method. The
	/// scroll offset is not reset, so reopening the page resumes where it was left.
	/// </summary>
	public void BackClicked()
	{
		caller.SendMessage("Enable");
		show = false;
	}

}
