using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's host as a player would: its scenes, its commands, a saved-prefs file of
/// the test's own.
/// </summary>
static class Play {
	public static void Start(bool keepPrefs = false) {
		if (!keepPrefs) {
			NewPrefs();
		}
		Console.SetError(TextWriter.Null);
		Host.Start();
	}

	// Starts at the intro, so the settings are loaded, then goes straight to the scene.
	public static void To(string scene, bool keepPrefs = false) {
		Start(keepPrefs);
		Run(1);
		Application.LoadLevel(scene);
		Run(1);
	}

	public static string Run(int frames, string keys = "") {
		return Host.Command(frames + " " + keys);
	}

	public static string Click(string name) {
		return Host.Command("click " + name);
	}

	public static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name) {
		return Get<TextMesh>(name).text;
	}

	public static float Volume(string name) {
		return Get<AudioSource>(name).volume;
	}

	public static float Fade {
		get { return GameObject.Find("FadeScreen").renderer.sharedMaterial.GetColor("_MainColor").a; }
	}

	static void NewPrefs() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
	}

	// Starts with saved settings, as a save before this start left them.
	public static void StartSaved(float volume) {
		NewPrefs();
		PlayerPrefs.SetInt("ResX", 1600);
		PlayerPrefs.SetInt("ResY", 900);
		PlayerPrefs.SetString("FullScreen", "False");
		PlayerPrefs.SetFloat("Volume", volume);
		PlayerPrefs.SetString("SettingsWritten", "true");
		Start(true);
	}

	public static PlayerBehaviours Player {
		get { return Get<BehaviourManager>("Player").PlayerBehaviours; }
	}

	public static ObjectManager Field {
		get { return Get<ObjectManager>("ObjectManager"); }
	}

	// Sends the field far away, where it despawns on the next frame.
	public static void SendFieldAway() {
		foreach (GameObject obj in Field.SPAWNED_OBJS) {
			obj.transform.position = new Vector3(500f, 500f, 0f);
		}
	}

	// Sends the field away, then places one object of the given shape and colour.
	public static GameObject Place(ObjectBase.ObjectShape shape, ObjectBase.ObjectColor color, float x, float y) {
		SendFieldAway();
		Run(1);
		GameObject placed = Field.SpawnNewObject(shape, color);
		placed.transform.position = GameObject.Find("Player").transform.position + new Vector3(x, y, 0f);
		return placed;
	}
}
