using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game from commands, one a line: "N [KEY...]" runs N frames of 1/60 s with those keys
/// held (released on the next frame run), "click NAME" presses and releases the mouse on that
/// object, "hover NAME" moves the mouse onto it. Each command prints what the screen shows; when its
/// last frame loaded a scene, that scene's first frame runs before.
/// </summary>
public static class Host {
	static GameObject hovered;

	public static void Start() {
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
	}

	public static string Command(string line) {
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		int frames;
		if (words.Length == 2 && (words[0] == "click" || words[0] == "hover")) {
			GameObject target = GameObject.Find(words[1]);
			if (!target) {
				return "no active object named " + words[1];
			}
			if (words[0] == "hover") {
				if (hovered) {
					Engine.Send(hovered, "OnMouseExit");
				}
				hovered = target;
				Engine.Send(target, "OnMouseEnter");
			} else {
				Engine.Send(target, "OnMouseDown");
				Engine.Send(target, "OnMouseUp");
			}
		} else if (words.Length > 0 && int.TryParse(words[0], out frames)) {
			KeyCode[] keys = new KeyCode[words.Length - 1];
			for (int i = 1; i < words.Length; i++) {
				if (!Enum.TryParse(words[i], out keys[i - 1])) {
					return "unknown key " + words[i];
				}
			}
			string scene = null;
			for (int i = 0; i < frames && !Engine.QuitRequested; i++) {
				scene = Engine.SceneName;
				Engine.Frame(1f / 60f, keys);
			}
			// A scene is first drawn after its first frame.
			if (scene != null && scene != Engine.SceneName && !Engine.QuitRequested) {
				Engine.Frame(1f / 60f);
			}
		} else {
			return "commands: N [KEY...] | click NAME | hover NAME";
		}
		return Screen();
	}

	// One line of what the screen shows.
	public static string Screen() {
		List<string> parts = new List<string> { Engine.SceneName + " frame " + Time.frameCount };
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			MenuManger menus = go.GetComponent<MenuManger>();
			TextMesh text = go.GetComponent<TextMesh>();
			AudioObject audio = go.GetComponent<AudioObject>();
			if (menus) {
				parts.Add("menu " + menus.GetCurrentMenu().MenuName);
			}
			if (text && text.text != "" && (!go.renderer || go.renderer.enabled)) {
				parts.Add("\"" + text.text.Replace("\n", " / ") + "\"");
			}
			if (audio) {
				parts.Add(go.name + " vol " + Number(audio.audio.volume));
			}
		}
		Camera cam = Camera.main;
		if (cam) {
			parts.Add("flash " + (cam.GetComponent<GrayscaleEffect>().enabled ? "on" : "off") + " cam " + cam.transform.position);
		}
		GameObject fade = GameObject.Find("FadeScreen");
		if (fade) {
			parts.Add("fade " + fade.renderer.sharedMaterial.GetColor("_MainColor"));
		}
		parts.Add("screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " full" : " windowed"));
		GameObject managerObj = GameObject.FindGameObjectWithTag("GameManager");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (managerObj && player) {
			GameManager manager = managerObj.GetComponent<GameManager>();
			PlayerBehaviours behaviours = player.GetComponent<BehaviourManager>().PlayerBehaviours;
			int dots = 0;
			foreach (GameObject dot in behaviours.Dots) {
				dots += dot.renderer.enabled ? 1 : 0;
			}
			GameObject[] spawned = GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<ObjectManager>().SPAWNED_OBJS;
			List<string> shapes = new List<string>();
			foreach (ObjectBase.ObjectShape shape in Enum.GetValues(typeof(ObjectBase.ObjectShape))) {
				int count = Array.FindAll(spawned, obj => obj.GetComponent<ObjectBase>().ObjShape == shape).Length;
				if (count > 0) {
					shapes.Add(shape + " " + count);
				}
			}
			Vector3 text = GameObject.Find("HiddenText").transform.position;
			parts.Add("phase " + manager.PhaseState + " player " + player.transform.position + " " + player.GetComponent<ObjectBase>().ObjColor
				+ " stability " + Number(behaviours.CurrentStability) + " dots " + dots + " leashed " + behaviours.sandBaggers.Length
				+ " objects " + spawned.Length + " (" + string.Join(", ", shapes) + ") text at " + Number(text.x) + ", " + Number(text.y)
				+ " background " + GameObject.Find("Background").GetComponent<BackgroundGenerator>().SPAWNED_ELEMENTS.Length + (GameObject.Find("PauseMenu").GetComponent<PauseMenu>().isPaused() ? " PAUSED" : ""));
		}
		return string.Join(" | ", parts);
	}

	static string Number(float value) {
		return value.ToString("F2", CultureInfo.InvariantCulture);
	}

	public static void Main() {
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Command(line));
		}
	}
}
