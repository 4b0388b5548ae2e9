/*
 * Tests for single scripts outside any level, each building just the objects its script needs and
 * stepping frames. Scene resets the engine with this test's prefs file, routes output to the log
 * NoErrors reads and builds inside Engine.Build. The first transition test uses Start instead, so
 * that a real level load can happen. Each test compares positions, volumes, texture offsets,
 * rotations, renderer and collider states or printed lines with values traced from its settings.
 * Every test ends by checking that no error line was logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// The pieces no level names, each attached to objects as a level would place it.
public class PiecesTests : Game
{
	/// A clean engine with no level loaded, and the objects a level would build.
	void Scene(Action build)
	{
		Engine.Reset(prefs);
		Engine.Output = output.Add;
		Engine.Build(build);
	}

	/// <summary>
	/// Passes when actual lies within ±within of expected, 0.001 by default.
	/// </summary>
	static void Near(float expected, float actual, float within = 1e-3f) { Assert.InRange(actual, expected - within, expected + within); }

	/// <summary>
	/// Compares the length of the difference vector and names both vectors in the failure message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f) { Assert.True((expected - actual).magnitude <= within, expected + " != " + actual); }

	[Fact]
	public void FourSidesTransitionClosesThePanelsFadesTheMusicAndLoadsItsLevelOnce()
	{
		// Start runs the full player so the transition can load Splash and Home. DontDestroyOnLoad
		// keeps the transition and its panels alive across those loads.
		Start();
		GameObject t = null;
		GameObject[] panels = null;
		Engine.Build(() =>
		{
			t = Build.Obj("Transition");
			// The panels start off-frame: left at x -0.5, right at 1.5, top at y 1.5 and bottom at
			// -0.5. Closed, they all meet at 0.5.
			panels = new[] { Build.Obj("CuadreLeft", t, -0.5f, 0.5f), Build.Obj("CuadreRight", t, 1.5f, 0.5f), Build.Obj("CuadreTop", t, 0.5f, 1.5f), Build.Obj("CuadreBottom", t, 0.5f, -0.5f) };
			GameObject music = Build.Obj("Music", t);
			Build.Add<AudioSource>(music, a => a.volume = 0.8f);
			Build.Add<FourSidesTransition>(t, f =>
			{
				f.cuadreLeft = panels[0]; f.cuadreRight = panels[1]; f.cuadreTop = panels[2]; f.cuadreBottom = panels[3];
				f.duration = 2; f.speed = 0.1f; f.loadLevel = true; f.level = "Home"; f.fadeAudio = true; f.audioObject = music;
			});
		});
		Object.DontDestroyOnLoad(t);
		Run("wait 0.5");
		Near(-0.5f, panels[0].transform.position.x);
		// Nothing moves until Fade is sent. 0.3 s later, the left and bottom panels are partway
		// in.
		t.SendMessage("Fade");
		Run("wait 0.3");
		Assert.InRange(panels[0].transform.position.x, -0.45f, 0.4f);
		Assert.InRange(panels[3].transform.position.y, -0.45f, 0.4f);
		Run("wait 1.6");
		// At 1.9 s after Fade the level is still Splash, and by 2.1 s Home has loaded. Four
		// seconds later the log holds exactly one Home load.
		Assert.Equal("Splash", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Home", Application.loadedLevelName);
		Run("wait 4");
		Assert.Single(output, "level 1 Home");
		Near(0.5f, panels[0].transform.position.x);
		Near(0.5f, panels[1].transform.position.x);
		Near(0.5f, panels[2].transform.position.y);
		Near(0.5f, panels[3].transform.position.y);
		// The music started at 0.8 and ends silent.
		Near(0, t.transform.Find("Music").GetComponent<AudioSource>().volume);
		NoErrors();
	}

	[Fact]
	public void FourSidesTransitionFadingOutOpensThePanelsRaisesTheMusicAndLoadsNothing()
	{
		GameObject[] panels = null;
		AudioSource music = null;
		Scene(() =>
		{
			GameObject t = Build.Obj("Transition");
			panels = new[] { Build.Obj("CuadreLeft", t, -0.5f, 0.5f), Build.Obj("CuadreRight", t, 1.5f, 0.5f), Build.Obj("CuadreTop", t, 0.5f, 1.5f), Build.Obj("CuadreBottom", t, 0.5f, -0.5f) };
			music = Build.Add<AudioSource>(Build.Obj("Music"), a => a.volume = 0.2f);
			Build.Add<FourSidesTransition>(t, f =>
			{
				f.cuadreLeft = panels[0]; f.cuadreRight = panels[1]; f.cuadreTop = panels[2]; f.cuadreBottom = panels[3];
				f.fadeMode = FadeModes.FadeOut; f.fade = true; f.fadeAudio = true; f.audioObject = music.gameObject; f.level = "Home";
			});
		});
		// FadeOut starts with the panels at the centre, so after one frame the right and top ones
		// have only just left 0.5.
		Player.Frames(1);
		Assert.InRange(panels[1].transform.position.x, 0.5f, 0.55f);
		Assert.InRange(panels[2].transform.position.y, 0.5f, 0.55f);
		Run("wait 4");
		Near(-0.5f, panels[0].transform.position.x);
		Near(1.5f, panels[1].transform.position.x);
		Near(1.5f, panels[2].transform.position.y);
		Near(-0.5f, panels[3].transform.position.y);
		// The music rises from 0.2 to full volume. loadLevel is left unset here, and no level
		// loads even though level is Home.
		Near(1, music.volume);
		Assert.DoesNotContain(output, l => l.StartsWith("level"));
		NoErrors();
	}

	[Fact]
	public void FadeAudioReachesItsVolumeAndRemovesItself()
	{
		AudioSource music = null, voice = null;
		GameObject fader = null;
		Scene(() =>
		{
			music = Build.Add<AudioSource>(Build.Obj("Music"));
			voice = Build.Add<AudioSource>(Build.Obj("Voice"));
			fader = Build.Obj("Faders");
			Build.Add<FadeAudio>(fader, f => { f.objectWithAudio = music.gameObject; f.fadeSpeed = 0.5f; f.fadeMode = FadeModes.FadeIn; });
			Build.Add<FadeAudio>(fader, f => { f.objectWithAudio = voice.gameObject; f.fadeSpeed = 0.5f; f.fadeMode = FadeModes.FadeOut; });
		});
		Run("wait 0.1");
		// After 0.1 s, the fading-in music has just left 0 and the fading-out voice has just left
		// 1.
		Assert.InRange(music.volume, 0.001f, 0.1f);
		Assert.InRange(voice.volume, 0.9f, 0.999f);
		Run("wait 3");
		Assert.InRange(music.volume, 0.9f, 1);
		Assert.InRange(voice.volume, 0, 0.1f);
		// Both faders share one object. By 3 s both volumes have reached their ends and no
		// FadeAudio remains there, and the next second leaves the volume unchanged.
		Assert.Null(fader.GetComponent<FadeAudio>());
		float was = music.volume;
		Run("wait 1");
		Assert.Equal(was, music.volume);
		NoErrors();
	}

	[Fact]
	public void FlashesJumpWithinRangeAndTheLightFollowsTheAnimation()
	{
		GameObject flash = null;
		Scene(() =>
		{
			// The flash starts at (5,10,20). With ranges 3 and 1, every jump must stay within x
			// 2..8 and y 9..11 and keep z at 20.
			flash = Build.Obj("Flash", null, 5, 10, 20);
			Build.Add<Animation>(flash, a => a.clip = new AnimationClip("Take 001"));
			Build.Add<Light>(Build.Obj("Light", flash));
			Build.Add<Flashes>(flash, f => { f.maxXRange = 3; f.maxYRange = 1; f.timeBetween = 1.5f; f.nextFlashRandom = 1; f.flashing = true; f.lightIntensity = 8; });
		});
		Light light = flash.transform.Find("Light").GetComponent<Light>();
		AnimationState take = flash.GetComponent<Animation>()["Take 001"];
		int flashes = 0;
		float before = 0;
		Vector3 last = new Vector3(5, 10, 20);
		for (int i = 0; i < 300; i++)
		{
			Player.Frames(1);
			Vector3 p = flash.transform.position;
			Assert.InRange(p.x, 2, 8);
			Assert.InRange(p.y, 9, 11);
			Assert.Equal(20, p.z);
			// A frame where the position changed is a new flash with the light at 0. Otherwise the
			// intensity is lightIntensity 8 times the animation's normalized time from the frame
			// before.
			if (p != last) { flashes++; Assert.Equal(0, light.intensity); }
			else Near(before * 8, light.intensity);
			before = take.normalizedTime;
			last = p;
		}
		// At the 30 frames a second the FPS test reads, 300 frames are 10 s. Four to seven jumps
		// means gaps of roughly 1.4 to 2.5 s, which fits timeBetween 1.5 with up to 1 s more from
		// nextFlashRandom.
		Assert.InRange(flashes, 4, 7);
		NoErrors();
	}

	[Fact]
	public void AnimatedTextureStepsThroughTheSheet()
	{
		Renderer strip = null, grid = null;
		Scene(() =>
		{
			strip = Build.Add<Renderer>(Build.Obj("Strip"));
			Build.Add<AnimatedTexture>(strip.gameObject);
			grid = Build.Add<Renderer>(Build.Obj("Grid"));
			Build.Add<AnimatedTexture>(grid.gameObject, a => { a.uvAnimationTileX = 4; a.uvAnimationTileY = 2; });
		});
		Run("wait 3");
		// 3 s at 10 fps is frame 30: 6 on a 24x1 strip, 6 (third column, lower row) on a 4x2 grid.
		Assert.Equal(new Vector2(6 / 24f, 0), strip.material.GetTextureOffset("_MainTex"));
		// The scale is one tile: 1/24 wide and full height on the default strip, and a quarter by
		// a half on the 4x2 grid.
		Assert.Equal(new Vector2(1 / 24f, 1), strip.material.GetTextureScale("_MainTex"));
		Assert.Equal(new Vector2(0.5f, 0), grid.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.5f), grid.material.GetTextureScale("_MainTex"));
		Run("wait 0.2");
		// 0.2 s later is frame 32, and 32 mod 8 = 0, the grid's first column on the upper row at y
		// 0.5.
		Assert.Equal(new Vector2(0, 0.5f), grid.material.GetTextureOffset("_MainTex"));
		NoErrors();
	}

	[Fact]
	public void RotateObjectTurnsSpeedDegreesASecondAboutItsOwnAxis()
	{
		GameObject wheel = null, fan = null;
		Quaternion tilt = Quaternion.Euler(0, 0, 30);
		Scene(() =>
		{
			wheel = Build.Obj("Wheel");
			wheel.transform.rotation = tilt;
			Build.Add<RotateObject>(wheel, r => { r.axis = Axises.Y; r.speed = 90; });
			fan = Build.Obj("Fan");
			Build.Add<RotateObject>(fan, r => { r.axis = Axises.X; r.speed = -45; });
		});
		Run("wait 1");
		// The turn is about the wheel's own Y axis, so it composes after the 30° tilt: 90° after
		// one second, 180° after two. The fan's -45 per second over two seconds gives -90 about X.
		Assert.InRange(Quaternion.Angle(tilt * Quaternion.AngleAxis(90, Vector3.up), wheel.transform.rotation), 0, 0.1f);
		Run("wait 1");
		Assert.InRange(Quaternion.Angle(tilt * Quaternion.AngleAxis(180, Vector3.up), wheel.transform.rotation), 0, 0.1f);
		Assert.InRange(Quaternion.Angle(Quaternion.AngleAxis(-90, Vector3.right), fan.transform.rotation), 0, 0.1f);
		NoErrors();
	}

	[Fact]
	public void BillBoardFacesTheMainCamera()
	{
		GameObject cam = null, board = null;
		Scene(() =>
		{
			cam = Build.MainCamera(new Vector3(0, 5, -10), Vector3.zero);
			board = Build.Obj("Board", null, 4, 1, 2);
			Build.Add<BillBoard>(board);
		});
		Run("wait 0.1");
		// Forward points from the board toward the camera. It is checked again one frame after the
		// camera moves.
		Near((cam.transform.position - board.transform.position).normalized, board.transform.forward);
		cam.transform.position = new Vector3(-6, 3, 8);
		Player.Frames(1);
		Near((cam.transform.position - board.transform.position).normalized, board.transform.forward);
		NoErrors();
	}

	[Fact]
	public void StartUpHelpersHideRenderersDisableBoxCollidersAndDetachRenderers()
	{
		GameObject props = null, hidden = null, walls = null, group = null, lamp = null, arm = null, bulb = null;
		Scene(() =>
		{
			props = Build.Obj("Props");
			Build.Add<Renderer>(props);
			Build.Add<Renderer>(Build.Obj("Chair", props));
			hidden = Build.Obj("Spare", props);
			Build.Add<Renderer>(hidden);
			// The inactive Spare is expected to keep its renderer enabled.
			hidden.SetActive(false);
			Build.Add<HideAllRenderers>(props, h => h.show = false);
			walls = Build.Obj("Walls");
			Build.Box("WallLeft", walls, new Vector3(-5, 0, 0), Vector3.one);
			Build.Box("WallRight", walls, new Vector3(5, 0, 0), Vector3.one);
			Build.Add<SphereCollider>(Build.Obj("Ball", walls));
			// Only box colliders are switched off; the sphere on Ball stays enabled.
			Build.Add<DeactivateColliders>(walls, d => d.show = false);
			group = Build.Obj("Group", null, 10, 0, 0);
			lamp = Build.Obj("Lamp", group, 1, 0, 0);
			Build.Add<Renderer>(lamp);
			arm = Build.Obj("Arm", group, 0, 1, 0);
			bulb = Build.Obj("Bulb", arm, 0, 0, 1);
			Build.Add<Renderer>(bulb);
			Build.Add<DetachChildren>(group);
			group.transform.rotation = Quaternion.Euler(0, 90, 0);
			// Rotation and scale are set after the children, so the children's world positions
			// include them. Bulb is at (0,1,1) in group space, doubled to (0,2,2), turned 90°
			// about Y to (2,2,0), plus the group's (10,0,0), giving (12,2,0).
			group.transform.localScale = new Vector3(2, 2, 2);
		});
		Vector3 lampAt = lamp.transform.position, bulbAt = bulb.transform.position;
		Run("wait 0.4");
		Assert.False(props.GetComponent<Renderer>().enabled);
		Assert.False(props.transform.Find("Chair").GetComponent<Renderer>().enabled);
		Assert.True(hidden.GetComponent<Renderer>().enabled);
		Assert.False(walls.transform.Find("WallLeft").GetComponent<BoxCollider>().enabled);
		Assert.False(walls.transform.Find("WallRight").GetComponent<BoxCollider>().enabled);
		Assert.True(walls.transform.Find("Ball").GetComponent<SphereCollider>().enabled);
		Assert.Equal(group.transform, lamp.transform.parent);
		Run("wait 0.2");
		// At 0.4 s Lamp is still under Group. By 0.6 s Lamp and Bulb, which carry renderers, are
		// unparented with world position and the 2x scale kept, while Arm, which has no renderer,
		// stays under Group.
		Assert.Null(lamp.transform.parent);
		Assert.Null(bulb.transform.parent);
		Assert.Equal(group.transform, arm.transform.parent);
		Near(lampAt, lamp.transform.position);
		Near(bulbAt, bulb.transform.position);
		Near(new Vector3(12, 2, 0), bulbAt);
		Near(new Vector3(2, 2, 2), lamp.transform.localScale);
		NoErrors();
	}

	[Fact]
	public void ScreenPrintsShowsTheFpsAndTestMarksEachTouchAndTheirDistance()
	{
		GameObject[] markers = new GameObject[5];
		Scene(() =>
		{
			GameObject prints = Build.ScreenPrints();
			ScreenPrints sp = prints.GetComponent<ScreenPrints>();
			sp.showFPS = true; sp.slotFPS = 0; sp.showMsgs = true;
			Build.Box("Floor", null, new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
			// Five markers start hidden, for the touch script to place and show.
			for (int i = 0; i < 5; i++) Build.Add<Renderer>(markers[i] = Build.Obj("Marker" + i)).enabled = false;
			Build.Add<test>(Build.MainCamera(new Vector3(0, 10, -10), Vector3.zero), t => { t.screenPrints = sp; t.targets = markers; });
		});
		Run("wait 1.1");
		Assert.Contains(Screen, l => l.EndsWith(" 30.00"));
		Run("touch 512 384 712 384");
		Assert.Contains(Screen, l => l.EndsWith(" TOUCHES: 2"));
		// Two touches 200 px apart on the same row report a distance of 200.
		Assert.Contains(Screen, l => l.EndsWith(" Distance 0 to 1: 200"));
		// The centre touch's ray from the camera at (0,10,-10) toward the origin hits the floor
		// top at the origin, and its marker sits 3 above that point.
		Near(new Vector3(0, 3, 0), markers[0].transform.position);
		Assert.True(markers[1].renderer.enabled);
		Assert.True(markers[1].transform.position.x > 1);
		Near(3, markers[1].transform.position.y);
		Near(0, markers[1].transform.position.z);
		// Moving touch 1 to y 10 puts it 374 px from the centre, and its marker is hidden. The
		// third marker was never shown, since only two touches exist.
		Run("touch 512 384 512 10");
		Assert.False(markers[1].renderer.enabled);
		Assert.Contains(Screen, l => l.EndsWith(" Distance 0 to 1: 374"));
		Assert.False(markers[2].renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void ScreenPrintsClampsRowsKeepsTheFpsSlotAndStaysQuietWithoutMessages()
	{
		ScreenPrints sp = null;
		Scene(() => { sp = Build.ScreenPrints().GetComponent<ScreenPrints>(); sp.showFPS = true; sp.slotFPS = 3; });
		Run("wait 1.1");
		// A print made while showMsgs is off is dropped. Row 12 ends in Text10, and a print to the
		// FPS row is ignored, leaving Text4 with the rate.
		sp.Print("hidden", 2);
		sp.showMsgs = true;
		sp.Print("last", 12);
		sp.Print("fps row", 3);
		Player.Frames(1);
		Assert.DoesNotContain(Screen, l => l.EndsWith(" hidden") || l.EndsWith(" fps row"));
		Assert.Equal("last", sp.transform.Find("Text10").guiText.text);
		Assert.Equal("30.00", sp.transform.Find("Text4").guiText.text);
		NoErrors();
	}

	[Fact]
	public void ColocaFaceCollidersPutsCollidersOnTheBonesOfThePetItFinds()
	{
		GameObject pet = null, face = null;
		Scene(() =>
		{
			pet = Build.Pet("Taylor", new Vector3(2, 0, 0));
			face = Build.Obj("FaceColliders");
			Build.Add<Renderer>(Build.Obj("caraMeshCollider", face));
			Build.Obj("orellaDrMeshCollider", face);
			Build.Obj("orellaEsMeshCollider", face);
			// With vippetAPentinar empty, the colliders still end up on the Taylor pet built here.
			Build.Add<ColocaFaceColliders1>(face, c => { c.vippetAPentinar = ""; c.bonesCollidersSize = 0.3f; c.desfaseCapCollider = new Vector3(0, 0.1f, 0); });
		});
		Run("wait 0.1");
		Assert.Null(pet.transform.Find("Collider"));
		Transform head = Build.PetHead(pet);
		Assert.NotNull(head.GetComponent<SphereCollider>());
		Transform hair = head.Find("Cabell/CabellTaylorOsRoot");
		Assert.Equal("Vippet", hair.tag);
		// The hair root gets bonesCollidersSize 0.3, and each of its seven bone children gets
		// radius 2, all tagged Vippet.
		Assert.Equal(0.3f, hair.GetComponent<SphereCollider>().radius);
		Assert.Equal(7, hair.childCount);
		foreach (Transform bone in hair)
		{
			Assert.Equal("Vippet", bone.tag);
			Assert.Equal(2, bone.GetComponent<SphereCollider>().radius);
		}
		// FaceColliders ends with no children left.
		Assert.Equal(0, face.transform.childCount);
		NoErrors();
	}
}
