using UnityEngine;

/// <summary>
/// The host's part: the four scenes in build order, built from the game's classes with their fields
/// set as the scenes set them. Sprites and materials are blank placeholders.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.AddScene("Intro", Intro);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Game", Game);
		Engine.AddScene("Credits", Credits);
	}

	static void Intro() {
		GameObject storage = new GameObject("SettingsStorage");
		storage.tag = "SettingsStorage";
		storage.AddComponent<SettingsStorage>();

		IntroSequence intro = new GameObject("IntroSequence").AddComponent<IntroSequence>();
		intro.MusicObj = Music("Music", true);
		intro.FadeScreen = FadeScreen();
	}

	static void MainMenu() {
		Music("Music", true);
		GameObject audioManager = new GameObject("AudioManager");
		audioManager.tag = "AudioManager";
		audioManager.AddComponent<AudioManager>();

		GameObject manager = new GameObject("MenuManager");
		MenuManger menus = manager.AddComponent<MenuManger>();
		GameObject main = Menu("Main");
		GameObject settings = Menu("Settings");
		menus.Menus = new GameObject[] { main, settings };

		Load("Play", main, manager, "Game", audioManager);
		GoTo("Settings", main, manager, "Settings");
		Load("Credits", main, manager, "Credits", audioManager);
		GameObject quit = Visual("Quit", main, "Quit");
		quit.AddComponent<QuitButton>();
		quit.AddComponent<PlatformRemover>().Web = false;
		Visual("Website", main, "Website").AddComponent<WebLink>().Link = "https://example.com/";

		GameObject resolution = Visual("Resolution", settings, "");
		ResolutionSwitcher switcher = resolution.AddComponent<ResolutionSwitcher>();
		switcher.ResDisp = resolution.GetComponent<TextMesh>();
		switcher.SupportedResolutions = new ResSwitcherData[] { Res(1280, 720), Res(1600, 900), Res(1920, 1080) };
		Button(Visual("NextRes", settings, ">"), manager).Messages = new MessageTarget[] { Message(resolution, "NextRes") };
		Button(Visual("PrevRes", settings, "<"), manager).Messages = new MessageTarget[] { Message(resolution, "PrevRes") };

		GameObject fullScreen = Visual("FullScreen", settings, "Full screen");
		switcher.FullScreenToggle = fullScreen;
		fullScreen.AddComponent<CheckBox>().CheckObj = Visual("Check", fullScreen, null);
		Button(fullScreen, manager).Messages = new MessageTarget[] { Message(fullScreen, "ToggleState"), Message(resolution, "ToggleFullscreen") };

		GameObject volume = new GameObject("Volume");
		volume.transform.parent = settings.transform;
		VolumeBarMngr bars = volume.AddComponent<VolumeBarMngr>();
		bars.PercDisp = Visual("VolumePercent", volume, "").GetComponent<TextMesh>();
		bars.Bars = new GameObject[10];
		for (int i = 0; i < bars.Bars.Length; i++) {
			bars.Bars[i] = Visual("Bar" + i, volume, null);
			VolumeBar bar = bars.Bars[i].AddComponent<VolumeBar>();
			bar.Master = volume;
			bar.OnMat = Placeholder("BarOn");
			bar.OffMat = Placeholder("BarOff");
		}

		Visual("Save", settings, "Save").AddComponent<SettingsSaveButton>().ResSwapperObj = resolution;
		GoTo("Back", settings, manager, "Main");
	}

	// Objects update in the order they are made: the game manager checks stability before the
	// player drains it.
	static void Game() {
		GameObject managerObj = new GameObject("GameManager");
		managerObj.tag = "GameManager";
		GameManager manager = managerObj.AddComponent<GameManager>();
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject pulse = Child("Pulse", prefabs);
		pulse.AddComponent<Pulse>();
		pulse.AddComponent<Collider2D>().isTrigger = true;
		GameObject references = new GameObject("ObjectReferences");
		references.AddComponent<ObjectReferenceStorage>().PARTS_STORAGE = Shapes();

		GameObject blank = Child("ObjectBlank", prefabs);
		ObjectBase blankBase = Shape(blank, references);
		blankBase.PopFX = Child("PopFX", prefabs);
		blankBase.PingsBeforePop = Ints(1, 4);
		blankBase.DespawnDist = 30f;
		BehaviourManager behaviours = blank.AddComponent<BehaviourManager>();
		behaviours.HexBehaviour.PulsePrefab = pulse;
		behaviours.HexBehaviour.Stagnation = Floats(1f, 3f);
		behaviours.HexBehaviour.MaxMoveDist = Floats(0.5f, 2f);
		behaviours.HexBehaviour.MoveSpeed = Floats(0.5f, 1.5f);
		blank.AddComponent<Rigidbody2D>();
		blank.AddComponent<LineRenderer>();
		blank.AddComponent<Collider2D>();

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Shape(player, references).ObjShape = ObjectBase.ObjectShape.Hex;
		PlayerBehaviours playerBehaviours = player.AddComponent<BehaviourManager>().PlayerBehaviours;
		playerBehaviours.ENABLED = true;
		playerBehaviours.PulsePrefab = pulse;
		player.AddComponent<Collider2D>();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<GrayscaleEffect>().enabled = false;
		BreakerFlash flash = cam.AddComponent<BreakerFlash>();
		flash.FlashTime = Floats(0.05f, 0.2f);
		flash.FlashNum = Ints(2, 6);
		cam.AddComponent<CamFollow>().Target = player.transform;
		playerBehaviours.Dots = new GameObject[12];
		for (int i = 0; i < playerBehaviours.Dots.Length; i++) {
			playerBehaviours.Dots[i] = Visual("Dot" + i, cam, null);
			playerBehaviours.Dots[i].AddComponent<StabilityDot>().MaterialChoices = DotMaterials();
		}

		GameObject objects = new GameObject("ObjectManager");
		objects.tag = "ObjectManager";
		ObjectManager objectManager = objects.AddComponent<ObjectManager>();
		objectManager.ObjectBlank = blank;
		objectManager.PlayerObj = player;
		objectManager.InitSpawn = Ints(20, 30);

		GameObject fade = FadeScreen();
		GameObject music = Music("GameMusic", false);
		GameObject pause = Visual("PauseMenu", null, null);
		PauseMenu pauseMenu = pause.AddComponent<PauseMenu>();
		pauseMenu.AssetList = new GameObject[] { Visual("PauseText", pause, "PAUSED: Esc resumes, Q quits") };
		pauseMenu.Fader = fade;
		pauseMenu.MusicObj = music;

		GameObject hidden = Visual("HiddenText", null, "");
		hidden.transform.position = new Vector3(0f, 3f, 0f);
		hidden.AddComponent<PositionJitter>().Intensity = Floats(0.02f, 0.08f);
		TextMesh hiddenText = hidden.GetComponent<TextMesh>();

		manager.PauseMenuObj = pause;
		manager.ObjectManagerObj = objects;
		manager.PlayerObj = player;
		manager.PhaseState = 1;
		manager.FIRST_PHASE.PlayerObj = player;
		manager.FIRST_PHASE.HiddenTextDisp = hiddenText;
		manager.FIRST_PHASE.MusicObjs = new GameObject[] { music };
		manager.SECOND_PHASE.PlayerObj = player;
		manager.SECOND_PHASE.HiddenTextDisp = hiddenText;
		manager.THIRD_PHASE.PlayerObj = player;
		manager.THIRD_PHASE.HiddenTextDisp = hiddenText;
		manager.FOURTH_PHASE.HiddenTextDisp = hiddenText;
		manager.FIFTH_PHASE.HiddenTextDisp = hiddenText;
		manager.FIFTH_PHASE.FadeScreen = fade;
		manager.FIFTH_PHASE.MusicObj = music;

		GameObject background = new GameObject("Background");
		BackgroundGenerator generator = background.AddComponent<BackgroundGenerator>();
		GameObject element = Visual("BackgroundElement", prefabs, null);
		element.AddComponent<BackgroundElement>();
		generator.PrefabLibrary = new GameObject[] { element };
		generator.ScaleRange = Floats(0.5f, 3f);
		generator.DepthRange = Floats(1f, 5f);
		generator.InitSpawnNum = Ints(3, 6);

		GameObject tutorial = new GameObject("Tutorial");
		TutorialPrompt prompt = tutorial.AddComponent<TutorialPrompt>();
		prompt.TriggerIfAllKeys = false;
		prompt.Keys = new KeyCode[] { KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
		prompt.HideColor = new Color(1f, 1f, 1f, 0f);
		Visual("TutorialText", tutorial, "WASD or arrows move, Space pulses");
	}

	static void Credits() {
		GameObject music = Music("CreditsMusic", false);
		music.AddComponent<CreditsMusic>().FadeTime = 2f;
		GameObject fade = FadeScreen();
		GameObject credits = Visual("Credits", null, "Thanks for playing");
		credits.AddComponent<SceneChanger>().SceneNum = 1;
		credits.AddComponent<EventSequence>().Events = new messageEvent[] { Event(8f, "FadeDown", music), Event(8f, "Fade", fade), Event(10f, "Change", credits) };
	}

	static GameObject Music(string name, bool keep) {
		GameObject music = new GameObject(name);
		music.tag = "AudioObj";
		music.AddComponent<AudioSource>();
		AudioObject audioObject = music.AddComponent<AudioObject>();
		audioObject.Tags.Music = true;
		audioObject.VolMod = Floats(1f, 1f);
		audioObject.PitchMod = Floats(0.95f, 1.05f);
		if (keep) {
			music.AddComponent<DontDestroy>();
		}
		return music;
	}

	static GameObject FadeScreen() {
		GameObject fade = Visual("FadeScreen", null, null);
		fade.AddComponent<ScreenFader>();
		return fade;
	}

	static GameObject Menu(string name) {
		GameObject menu = new GameObject(name);
		menu.AddComponent<MenuBase>().MenuName = name;
		return menu;
	}

	static void GoTo(string name, GameObject menu, GameObject manager, string target) {
		MenuButtonBase button = Button(Visual(name, menu, name), manager);
		button.GoToMenu = true;
		button.TargetMenu = target;
	}

	// Fades the menu music out, and loads once the fade is over.
	static void Load(string name, GameObject menu, GameObject manager, string scene, GameObject audioManager) {
		MenuButtonBase button = Button(Visual(name, menu, name), manager);
		button.LoadScene = true;
		button.SceneToLoad = scene;
		button.SceneLoadDelay = audioManager.GetComponent<AudioManager>().FadeTime;
		button.Messages = new MessageTarget[] { Message(audioManager, "FadeDown") };
	}

	static MenuButtonBase Button(GameObject visual, GameObject manager) {
		MenuButtonBase button = visual.AddComponent<MenuButtonBase>();
		button.MenuManagerObj = manager;
		button.OnUp = true;
		button.SendMessages = true;
		button.HoverScale = new Vector3(1.1f, 1.1f, 1f);
		button.DownScale = new Vector3(0.9f, 0.9f, 1f);
		return button;
	}

	// An object with a renderer and a placeholder material, and a TextMesh when it shows text.
	static GameObject Visual(string name, GameObject parent, string text) {
		GameObject visual = parent ? Child(name, parent) : new GameObject(name);
		visual.AddComponent<Renderer>().sharedMaterial = Placeholder(name);
		if (text != null) {
			visual.AddComponent<TextMesh>().text = text;
		}
		return visual;
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static ObjectBase Shape(GameObject obj, GameObject references) {
		ObjectBase shape = obj.AddComponent<ObjectBase>();
		shape.ObjectRefObj = references;
		shape.SpriteObj = Child("Sprite", obj);
		shape.SpriteObj.AddComponent<SpriteRenderer>();
		return shape;
	}

	static ShapeStorage[] Shapes() {
		ObjectBase.ObjectShape[] shapes = { ObjectBase.ObjectShape.Square, ObjectBase.ObjectShape.Triangle, ObjectBase.ObjectShape.Circle, ObjectBase.ObjectShape.Hex };
		ShapeStorage[] storage = new ShapeStorage[shapes.Length];
		for (int i = 0; i < shapes.Length; i++) {
			storage[i] = new ShapeStorage { SHAPE = shapes[i], SPRITE = new Sprite { name = shapes[i].ToString() } };
			storage[i].COLORS = new ColorStorage[4];
			for (int c = 0; c < 4; c++) {
				ObjectBase.ObjectColor color = ObjectBase.ObjectColor.Red + c;
				storage[i].COLORS[c] = new ColorStorage { COLOR = color, MATERIAL = Placeholder(shapes[i] + "_" + color) };
			}
		}
		return storage;
	}

	static MaterialListItem[] DotMaterials() {
		MaterialListItem[] items = new MaterialListItem[4];
		for (int c = 0; c < 4; c++) {
			items[c] = new MaterialListItem { ColorRecord = ObjectBase.ObjectColor.Red + c, Mat = Placeholder("Dot_" + (ObjectBase.ObjectColor.Red + c)) };
		}
		return items;
	}

	static Material Placeholder(string name) {
		Material material = new Material();
		material.name = name;
		material.color = Color.white;
		return material;
	}

	static ResSwitcherData Res(int x, int y) {
		return new ResSwitcherData { ResX = x, ResY = y };
	}

	static MessageTarget Message(GameObject target, string function) {
		return new MessageTarget { Target = target, FunctionName = function };
	}

	static messageEvent Event(float time, string message, GameObject target) {
		return new messageEvent { TimeStamp = time, Message = message, Targets = new GameObject[] { target } };
	}

	static FloatRange Floats(float min, float max) {
		return new FloatRange { Min = min, Max = max };
	}

	static IntRange Ints(int min, int max) {
		return new IntRange { Min = min, Max = max };
	}
}
