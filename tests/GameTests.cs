/*
 * xUnit facts that each load the "Game" scene with Play.To, advance it with Play.Run by a count of
 * frames, some holding a key named by a string, and then assert on the player, the field's
 * SPAWNED_OBJS, the shape behaviours, the story phases, pausing and the scenery. The static
 * helpers look objects up by name on every call, so each read sees the current frame. Frame counts
 * are written at 60 a second, as the 30 * 60 for 30 s in the hex test shows. Destroyed objects are
 * checked through the engine's bool conversion, which is false for a null or destroyed object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests {
	static readonly ObjectBase.ObjectShape Square = ObjectBase.ObjectShape.Square, Circle = ObjectBase.ObjectShape.Circle,
		Triangle = ObjectBase.ObjectShape.Triangle, Hex = ObjectBase.ObjectShape.Hex;

	static Transform PlayerTransform {
		// Find skips inactive objects, so an inactive or missing player makes this throw
		// NullReferenceException.
		get { return GameObject.Find("Player").transform; }
	}

	static ObjectBase.ObjectColor PlayerColor {
		get { return GameObject.Find("Player").GetComponent<ObjectBase>().ObjColor; }
	}

	static int DotsShown() {
		int shown = 0;
		foreach (GameObject dot in Play.Player.Dots) {
			shown += dot.renderer.enabled ? 1 : 0;
		}
		return shown;
	}

	// Runs up to the given frames, and tells whether the camera flashed (its grayscale effect on).
	static bool Flashes(int frames = 120) {
		for (int i = 0; i < frames; i++) {
			Play.Run(1);
			// Returns on the first frame the effect is on, so a flash cuts the wait short and the
			// remaining frames are not run.
			if (Camera.main.GetComponent<GrayscaleEffect>().enabled) {
				return true;
			}
		}
		return false;
	}

	// The pulses that the object has sent out over the frames.
	static int PulsesFrom(GameObject sender, int frames) {
		// Instance IDs make a pulse that is seen over several frames count only once.
		HashSet<int> pulses = new HashSet<int>();
		for (int i = 0; i < frames; i++) {
			Play.Run(1);
			foreach (GameObject go in Engine.Objects) {
				Pulse pulse = go.GetComponent<Pulse>();
				// A missing or destroyed Pulse converts to false, so only live pulses from this
				// sender are added.
				if (pulse && pulse.Sender == sender) {
					pulses.Add(go.GetInstanceID());
				}
			}
		}
		return pulses.Count;
	}

	[Fact]
	public void Play_ThePlayerMovesAndPulses_SameColourAnswersRaiseStability_OthersLowerIt_ObjectsPop() {
		Play.To("Game");
		// Red unless the player is red, then blue, so it always differs from the player colour.
		ObjectBase.ObjectColor other = PlayerColor == ObjectBase.ObjectColor.Red ? ObjectBase.ObjectColor.Blue : ObjectBase.ObjectColor.Red;
		Play.Place(Square, PlayerColor, 1.5f, 0f);
		Play.Player.CurrentStability = 0.5f;
		Play.Run(40, "Space");
		// Starting from 0.5, 40 frames of Space beside a same-colour square must lift stability by
		// 0.1 to 0.125.
		Assert.InRange(Play.Player.CurrentStability, 0.6f, 0.625f);
		Assert.Equal(7, DotsShown());

		Play.Run(30);
		GameObject answer = Play.Place(Square, other, 1.5f, 0f);
		float before = Play.Player.CurrentStability;
		Play.Run(40, "Space");
		// A square of a different colour answers with a drop of 0.05 to 0.06 instead.
		Assert.InRange(Play.Player.CurrentStability, before - 0.06f, before - 0.05f);
		Play.Run(180, "Space");
		// The bool conversion checks that the square was destroyed, not that the reference is
		// null.
		Assert.False(answer);
		Assert.DoesNotContain(answer, Play.Field.SPAWNED_OBJS);

		Vector3 start = PlayerTransform.position;
		before = Play.Player.CurrentStability;
		Play.Run(30, "W");
		// 30 frames of W move the player 1 unit up, which is 2 units a second, and cost 0.005
		// stability.
		Assert.Equal(start.y + 1f, PlayerTransform.position.y, 2);
		Assert.Equal(before - 0.005f, Play.Player.CurrentStability, 4);
	}

	[Fact]
	public void Field_FillsAroundThePlayer_RefillsTheBorderBand_DespawnsFarObjects_WithPartsPerShapeAndColour() {
		Play.To("Game");
		ObjectManager field = Play.Field;
		// Read once. Entries before index initial are the first fill and must lie in the box;
		// later entries are refills and must lie in the band.
		int initial = field.InitSpawn.GetValue();
		Assert.InRange(initial, 20, 29);
		Play.Run(60);
		Assert.Equal(field.MaxObjs, field.SPAWNED_OBJS.Length);
		for (int i = 0; i < field.SPAWNED_OBJS.Length; i++) {
			Vector3 at = field.SPAWNED_OBJS[i].transform.position;
			// For example, (17, 2) fails the box because 17 > 16.1, but passes the band because 17
			// >= 15.9 and it lies within 18.1 and 11.1.
			bool inBox = Mathf.Abs(at.x) <= 16.1f && Mathf.Abs(at.y) <= 9.1f;
			bool inBand = (Mathf.Abs(at.x) >= 15.9f || Mathf.Abs(at.y) >= 8.9f) && Mathf.Abs(at.x) <= 18.1f && Mathf.Abs(at.y) <= 11.1f;
			Assert.True(i < initial ? inBox : inBand);
		}

		GameObject far = field.SPAWNED_OBJS[0];
		far.transform.position = new Vector3(40f, 0f, 0f);
		// At x 40, far past the band's 18.1 edge, the object must be gone and off the list after
		// one frame.
		Play.Run(1);
		Assert.False(far);
		Assert.DoesNotContain(far, field.SPAWNED_OBJS);

		ObjectBase shape = field.SPAWNED_OBJS[0].GetComponent<ObjectBase>();
		shape.SetObject(Circle, ObjectBase.ObjectColor.Blue);
		SpriteRenderer sprite = shape.SpriteObj.GetComponent<SpriteRenderer>();
		Assert.Equal("Circle", sprite.sprite.name);
		Assert.Equal("Circle_Blue", sprite.sharedMaterial.name);
	}

	[Fact]
	public void Shapes_SquaresTurnAndWeigh_CirclesGatherAndLeash_TrianglesFlee_HexesWanderAndPulse() {
		Play.To("Game");
		GameObject square = Play.Place(Square, ObjectBase.ObjectColor.Red, 1f, 0f);
		Play.Run(60);
		// up is (-sin a, cos a), so up.x below -0.9 means a turn near 90 degrees.
		Assert.True(square.transform.up.x < -0.9f);
		Assert.Equal(10f, square.GetComponent<Rigidbody2D>().mass);
		square.GetComponent<ObjectBase>().SetObject(Triangle, ObjectBase.ObjectColor.Red);
		Assert.Equal(1f, square.GetComponent<Rigidbody2D>().mass);

		// Turned a little clockwise to the player, a square turns back to rest the short way.
		square = Play.Place(Square, ObjectBase.ObjectColor.Red, -0.5f, -1.5f);
		Play.Run(60);
		Play.Run(60, "D");
		float turned = square.transform.eulerAngles.z;
		// 270 to 355 degrees is a small clockwise tilt. Rising by at least 1 degree toward 360
		// shows it turns back through 360 rather than down through 180.
		Assert.InRange(turned, 270f, 355f);
		Play.Run(30);
		Assert.InRange(square.transform.eulerAngles.z, turned + 1f, 360f);

		GameObject circle = Play.Place(Circle, ObjectBase.ObjectColor.Red, 3f, 0f);
		Play.Run(1);
		Assert.Contains(circle, Play.Player.sandBaggers);
		Assert.True(circle.renderer.enabled);
		float circleX = circle.transform.position.x, playerX = PlayerTransform.position.x;
		Play.Run(60, "D");
		// 1.9 units in 60 frames, against the 2 an unslowed player covers, shows the leash;
		// meanwhile the circle is pulled toward -x.
		Assert.Equal(playerX + 1.9f, PlayerTransform.position.x, 2);
		Assert.True(circle.transform.position.x < circleX);

		GameObject triangle = Play.Place(Triangle, ObjectBase.ObjectColor.Red, 1f, 0f);
		Play.Run(1);
		float distance = Vector3.Distance(triangle.transform.position, PlayerTransform.position);
		Play.Run(120);
		Assert.True(Vector3.Distance(triangle.transform.position, PlayerTransform.position) > distance);
		// up.x above 0.9 means an angle near 270 degrees.
		Assert.True(triangle.transform.up.x > 0.9f);

		GameObject hex = Play.Place(Hex, ObjectBase.ObjectColor.Red, 4f, 4f);
		hex.GetComponent<BehaviourManager>().HexBehaviour.ChanceOfPulse = 1f;
		Vector3 home = hex.transform.position;
		Assert.True(PulsesFrom(hex, 600) > 0);
		// NotEqual goes through Vector3.Equals, which counts any move under about 1E-05 as no
		// move.
		Assert.NotEqual(home, hex.transform.position);
	}

	[Fact]
	public void APoppedLeashingCircleNoLongerSlowsThePlayer_AndAnUnlistedObjectIsNotDespawned() {
		Play.To("Game");
		GameObject circle = Play.Place(Circle, ObjectBase.ObjectColor.Red, 3f, 0f);
		Play.Run(1);
		Assert.Contains(circle, Play.Player.sandBaggers);
		// Turned into a triangle and back within reach, it leashes the player once.
		circle.GetComponent<ObjectBase>().SetObject(Triangle, ObjectBase.ObjectColor.Red);
		Play.Run(1);
		Assert.Empty(Play.Player.sandBaggers);
		circle.GetComponent<ObjectBase>().SetObject(Circle, ObjectBase.ObjectColor.Red);
		Play.Run(1);
		Assert.Single(Play.Player.sandBaggers);
		Play.Field.DespawnObject(circle);
		Play.Run(2);
		// Two frames after DespawnObject the list must be empty. The full 2 units in 60 frames of
		// A then shows the despawned circle no longer slows the player.
		Assert.Empty(Play.Player.sandBaggers);
		float x = PlayerTransform.position.x;
		Play.Run(60, "A");
		Assert.Equal(x - 2f, PlayerTransform.position.x, 2);

		// A circle without a leash gathers, and does not slow the player.
		GameObject bare = new GameObject("Bare");
		bare.transform.position = PlayerTransform.position + new Vector3(3f, 0f, 0f);
		ObjectBase bareShape = bare.AddComponent<ObjectBase>();
		// Both fields are set before BehaviourManager is added, so they are in place when it
		// starts.
		bareShape.ObjShape = Circle;
		bareShape.ObjectRefObj = GameObject.Find("ObjectReferences");
		bare.AddComponent<BehaviourManager>();
		x = PlayerTransform.position.x;
		Play.Run(60, "A");
		Assert.Equal(x - 2f, PlayerTransform.position.x, 2);
		Assert.True(bare.transform.position.x < x + 3f);

		GameObject[] field = Play.Field.SPAWNED_OBJS;
		GameObject background = GameObject.Find("Background");
		Play.Field.DespawnObject(background);
		Play.Run(1);
		Assert.True(background);
		// Subset means the list after the frame holds nothing it lacked before, so despawning an
		// unlisted object spawned nothing in its place.
		Assert.Subset(new HashSet<GameObject>(Play.Field.SPAWNED_OBJS), new HashSet<GameObject>(field));
	}

	[Fact]
	public void AHexRollsForItsPulseOncePerStop() {
		Play.To("Game");
		GameObject hex = Play.Place(Hex, ObjectBase.ObjectColor.Red, 5f, 5f);
		HexBehaviours behaviour = hex.GetComponent<BehaviourManager>().HexBehaviour;
		behaviour.ChanceOfPulse = 0.25f;
		// With each range fixed to one value, the pulse roll is the only chance left in the test.
		behaviour.Stagnation = new FloatRange { Min = 0.5f, Max = 0.5f };
		behaviour.MaxMoveDist = new FloatRange { Min = 0f, Max = 0f };
		behaviour.MoveSpeed = new FloatRange { Min = 100f, Max = 100f };
		// About 55 stops in 30 s: a roll per stop pulses about 14 times, a roll per frame nearly every stop.
		Assert.InRange(PulsesFrom(hex, 30 * 60), 1, 30);
	}

	[Fact]
	public void Story_RunsPhasesOneToFiveWithTheirLinesFlashesAndConversions_ThenFadesToTheCredits() {
		Play.To("Game");
		GameManager game = Play.Get<GameManager>("GameManager");
		Renderer ink = GameObject.Find("HiddenText").renderer;
		Assert.Equal(1, game.PhaseState);
		Assert.Equal("Water, water...", Play.Text("HiddenText"));
		// Phase 1 shows its line in ink of 50/255 grey, and a flash must follow within 120 frames.
		Assert.Equal(new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f), ink.sharedMaterial.color);
		Assert.True(Flashes());

		// Setting stability to 0, then 1, then 0 moves the story from phase 1 to 2, 2 to 3 and 3
		// to 4, each after one frame.
		Play.Player.CurrentStability = 0f;
		Play.Run(1);
		Assert.Equal(2, game.PhaseState);
		Assert.Equal("The albatross did follow.", Play.Text("HiddenText"));
		Assert.All(Play.Field.SPAWNED_OBJS, obj => Assert.Equal(PlayerColor, obj.GetComponent<ObjectBase>().ObjColor));
		Assert.True(Flashes());

		Play.Player.CurrentStability = 1f;
		Play.Run(1);
		Assert.Equal(3, game.PhaseState);
		Assert.Equal("Water, water, every where...", Play.Text("HiddenText"));
		Assert.Equal(ObjectBase.ObjectColor.White, PlayerColor);
		Assert.True(Flashes());

		Play.Player.CurrentStability = 0f;
		Play.Run(1);
		Assert.Equal(4, game.PhaseState);
		Assert.Equal("Nor any drop to drink.", Play.Text("HiddenText"));
		Play.SendFieldAway();
		Assert.True(Flashes());
		Assert.Empty(Play.Field.SPAWNED_OBJS);
		// 60 * 60 + 30 = 3630 frames, a minute and half a second after the field was emptied,
		// phase 5 must have refilled it with hexes only.
		Play.Run(60 * 60 + 30);
		Assert.Equal(5, game.PhaseState);
		Assert.StartsWith("a spring of love", Play.Text("HiddenText"));
		Assert.NotEmpty(Play.Field.SPAWNED_OBJS);
		Assert.All(Play.Field.SPAWNED_OBJS, obj => Assert.Equal(Hex, obj.GetComponent<ObjectBase>().ObjShape));

		Play.Player.CurrentStability = 1f;
		Play.Run(1);
		Assert.Equal(Color.white, ink.sharedMaterial.color);
		float music = Play.Volume("GameMusic");
		// 32 s later the fade and the music must be half done while the scene is still Game; 125
		// frames after that, Credits must be loaded.
		Play.Run(32 * 60);
		Assert.Equal("Game", Engine.SceneName);
		Assert.InRange(Play.Fade, 0.4f, 0.6f);
		Assert.InRange(Play.Volume("GameMusic"), music * 0.4f, music * 0.6f);
		Play.Run(2 * 60 + 5);
		Assert.Equal("Credits", Engine.SceneName);
	}

	[Fact]
	public void Pause_EscapeFreezesTheFieldAndShowsTheVisuals_EscapeResumes_QFadesOutToTheMenu() {
		Play.To("Game");
		Play.Run(60);
		Play.Run(1, "Escape");
		Play.Run(1);
		Assert.True(GameObject.Find("PauseText").renderer.enabled);
		Assert.All(Play.Field.SPAWNED_OBJS, obj => Assert.False(obj.GetComponent<ObjectBase>().isEnabled()));
		Vector3 start = PlayerTransform.position;
		Play.Run(30, "W");
		Assert.Equal(start, PlayerTransform.position);

		Play.Run(1, "Escape");
		Play.Run(1);
		Assert.False(GameObject.Find("PauseText").renderer.enabled);
		Assert.All(Play.Field.SPAWNED_OBJS, obj => Assert.True(obj.GetComponent<ObjectBase>().isEnabled()));
		Play.Run(30, "W");
		Assert.NotEqual(start, PlayerTransform.position);

		Play.Run(1, "Escape");
		Play.Run(1);
		float music = Play.Volume("GameMusic");
		Play.Run(1, "Q");
		Play.Run(30);
		// Q starts the fade: it is half done 31 frames later, and MainMenu is loaded 32 frames
		// after that.
		Assert.InRange(Play.Fade, 0.4f, 0.6f);
		Assert.InRange(Play.Volume("GameMusic"), music * 0.4f, music * 0.6f);
		Play.Run(32);
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void Scenery_TheCameraFollows_TheBackgroundIsRecycled_TheHiddenTextJitters_TheTutorialFades() {
		Play.To("Game");
		BackgroundGenerator background = Play.Get<BackgroundGenerator>("Background");
		// Cloned so that later replacements in SPAWNED_ELEMENTS leave this first set unchanged.
		GameObject[] first = (GameObject[])background.SPAWNED_ELEMENTS.Clone();
		Assert.InRange(first.Length, 3, 5);
		Assert.NotNull(GameObject.Find("TutorialText"));

		Transform text = GameObject.Find("HiddenText").transform;
		bool jittered = false;
		for (int i = 0; i < 10; i++) {
			Play.Run(1, "D");
			// The text rests at (0, 3, 0). Each offset must stay within 0.08, and at least one
			// must be nonzero by the engine's tolerant !=.
			Vector3 offset = text.position - new Vector3(0f, 3f, 0f);
			jittered |= offset != Vector3.zero;
			Assert.True(Mathf.Abs(offset.x) <= 0.08f && Mathf.Abs(offset.y) <= 0.08f);
		}
		Assert.True(jittered);

		GameObject tutorial = GameObject.Find("Tutorial");
		Material prompt = GameObject.Find("TutorialText").renderer.sharedMaterial;
		Play.Run(140, "D");
		// Find also skips inactive objects, so this null holds whether Tutorial was destroyed or
		// deactivated; the reference kept above still reaches it.
		Assert.Null(GameObject.Find("Tutorial"));
		// Shown again, the prompt starts over in its show colour.
		tutorial.SetActive(true);
		Play.Run(1);
		Assert.Equal(Color.white, prompt.color);
		tutorial.SetActive(false);
		Vector3 cam = Camera.main.transform.position;
		// After 150 frames of D, the camera's x must lie between 1 and the player's x, so it
		// trails behind the player.
		Assert.InRange(cam.x, 1f, PlayerTransform.position.x);

		Play.Run(300);
		// After 300 more frames, at least one of the first elements must be destroyed, and the
		// list must hold MaxElements or more.
		Assert.Contains(first, element => !element);
		Assert.True(background.SPAWNED_ELEMENTS.Length >= background.MaxElements);
	}
}
