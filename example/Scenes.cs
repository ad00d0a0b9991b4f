/*
 * Builds the two scenes the host loads by index: Register maps 0 to a lone splash object and 1 to
 * the whole game tree. Game makes one root object carrying the controller scripts, then hangs the
 * car, sounds, canvas, HUD, menus and score panel under it, storing each piece in a field of
 * GameController or UIcontroller as it goes. Every object passes through Make, so parenting and
 * start-up activity are set in one place, and Label adds the Text children that Program prints.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 (the splash) and scene 1 (the game) as the engine's scene loading would create them,
/// from blank placeholder objects: no scene file and no art. Labels stand where images would.
/// </summary>
public static class Scenes {

	public static void Register() {
		EngineHost.RegisterScene(0, Splash);
		EngineHost.RegisterScene(1, Game);
	}

	static void Splash() {
		new GameObject("Splash").AddComponent<SplashScreen>();
	}

	/// <summary>
	/// The new object sits at the origin, so parenting without keeping world position leaves it at
	/// the parent's origin; a null parent makes it a root. An object made inactive gets no Awake,
	/// OnEnable or Start until it and its parents are active.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// T needs a parameterless constructor for AddComponent. A Transform type here would replace
	/// the transform after parenting, which is why the Points prefab is built by hand.
	/// </summary>
	static T Make<T>(string name, Transform parent, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text label = Make<Text>(name, parent);
		label.text = text;
		// Alpha takes the Color default of 1, so labels are opaque white.
		label.color = new Color(1f, 1f, 1f);
		return label;
	}

	static GameObject Labelled(string name, Transform parent, string text, bool active = true) {
		GameObject go = Make(name, parent, active);
		Label(name + "Label", go.transform, text);
		return go;
	}

	/// <summary>
	/// Returns the transform so placements can chain into arrays and into .gameObject; z is always
	/// reset to 0.
	/// </summary>
	static Transform At(GameObject go, float x, float y = 0f) {
		go.transform.localPosition = new Vector3(x, y);
		return go.transform;
	}

	static void Game() {
		// The tag is what Program's Print looks up; the splash scene has no object with it, so
		// Print shows "splash" there.
		GameObject root = new GameObject("Game") { tag = "GameController" };
		GameController game = root.AddComponent<GameController>();
		UIcontroller ui = root.AddComponent<UIcontroller>();
		root.AddComponent<AudioSwitcher>();
		root.AddComponent<Pedal>();

		// The car: one joint is both the car's motor joint and its tire's wheel joint.
		GameObject car = Make("Car", root.transform);
		At(car, 0f, 0.5f);
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<AudioSource>();
		WheelJoint2D joint = car.AddComponent<WheelJoint2D>();
		Car carScript = car.AddComponent<Car>();
		carScript.motorJoint = joint;
		// Linear between its two keys: 0.5 at time 0, 1 at time 1, so Evaluate(0.5) gives 0.75;
		// times below 0 give 0.5 and above 1 give 1.
		carScript.angVeloCurve = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 1f));
		car.AddComponent<Tire>().wheelJoint = joint;
		// Two wheels, 0.8 apart and 0.2 below the car's origin, each with its own body.
		foreach (float x in new[] { -0.4f, 0.4f }) {
			GameObject wheel = Make("Wheel", car.transform);
			At(wheel, x, -0.2f);
			wheel.AddComponent<Rigidbody2D>();
			wheel.AddComponent<VelocityReset>();
		}
		Make<MassCenter>("MassCenter", car.transform).transform.localPosition = new Vector3(0.1f, -0.2f, 0f);
		game.playerCar = car;
		game.noEntryZone = Make("NoEntryZone", root.transform);
		At(Make<ParallaxBG>("Sky", root.transform).gameObject, 0f, 3f);
		At(Make<ParallaxBG>("Hills", root.transform).gameObject, 0f, 1f);

		game.audioCheckpoint = Make<AudioSource>("CheckpointSound", root.transform);
		game.audioReset = Make<AudioSource>("ResetSound", root.transform);
		game.audioEngine = Make<AudioSource>("EngineSound", root.transform);
		game.audioRecord = Make<AudioSource>("RecordSound", root.transform);
		AudioPlayer buttonSound = Make<AudioPlayer>("ButtonSound", root.transform);
		buttonSound.buttonAudioSource = buttonSound.gameObject.AddComponent<AudioSource>();

		// UI
		Transform canvas = Make<Canvas>("Canvas", root.transform).transform;
		ui.mainCanvas = canvas.GetComponent<Canvas>();
		canvas.gameObject.AddComponent<CanvasScaler>();
		ui.bronze = new Sprite { name = "bronze" };
		ui.silver = new Sprite { name = "silver" };
		ui.gold = new Sprite { name = "gold" };
		ui.diamond = new Sprite { name = "diamond" };
		ui.blinkColor = new Color(1f, 0.8f, 0f);
		ui.pointsPlusColor = new Color(0f, 1f, 0f);
		ui.pointsMinusColor = new Color(1f, 0f, 0f);

		// Inactive at first: its texts are not printed and its scripts do not wake until something
		// activates the HUD.
		Transform hud = Make("Hud", canvas, false).transform;
		ui.hud = hud;
		ui.timeLeftText = Label("TimeLeft", hud);
		ui.distance = Label("Distance", hud);
		ui.meterPointer = Make<Pointer>("MeterPointer", hud).gameObject;
		ui.hudRetryButton = Make<HudButton>("RetryButton", hud).gameObject;
		ui.helpImage = Labelled("HelpImage", hud, "Hold Horizontal to drive", false);
		ui.helpFlipImage = Labelled("HelpFlipImage", hud, "Upside down? Jump to reset", false);

		Transform menu = Make("Menu", canvas).transform;
		ui.menu = menu;
		MenuContent content = menu.gameObject.AddComponent<MenuContent>();
		// Three slots 100 apart, at y 100, 0 and -100.
		content.slots = new[] { At(Make("Slot0", menu), 0f, 100f), At(Make("Slot1", menu), 0f, 0f), At(Make("Slot2", menu), 0f, -100f) };
		ui.menuPlayButton = Labelled("PlayButton", menu, "Play");
		ui.menuRankButton = Labelled("RankButton", menu, "Ranking");
		ui.menuRankButton.tag = "Android";
		GameObject soundButton = Labelled("SoundButton", menu, "Sound");
		soundButton.AddComponent<Image>();
		AudioButton audioButton = soundButton.AddComponent<AudioButton>();
		audioButton.onSprite = new Sprite { name = "sound on" };
		audioButton.offSprite = new Sprite { name = "sound off" };
		GameObject rateButton = Labelled("RateButton", menu, "Rate");
		content.buttons = new[] { ui.menuPlayButton.transform, ui.menuRankButton.transform, soundButton.transform, rateButton.transform };
		Label("Version", menu).gameObject.AddComponent<VersionText>();
		Labelled("MobileOnly", menu, "Mobile only").AddComponent<PlatformCheck>();
		Labelled("WebOnly", menu, "Web").AddComponent<PlatformCheckWeb>();

		// The score screen: the progress line runs from pointA to pointB, with markers for this
		// run's distance and the best one.
		ui.scorePanel = Make("ScorePanel", canvas, false);
		Transform score = ui.scorePanel.transform;
		ui.scoreDistance = Label("ScoreDistance", score);
		ui.scoreDistance3 = Label("ScoreDistance3", score);
		ui.scoreHighSpeed = Label("ScoreHighSpeed", score);
		ui.scoreAvgSpeed = Label("ScoreAvgSpeed", score);
		ui.scoreResets = Label("ScoreResets", score);
		ui.bestDistance2 = Label("BestDistance2", score);
		ui.bestHighSpeed = Label("BestHighSpeed", score);
		ui.line = Make("Line", score);
		// The line's ends sit at x -300 and 300 local to Line, a span of 600.
		ui.pointA = At(Make("PointA", ui.line.transform), -300f).gameObject;
		ui.pointB = At(Make("PointB", ui.line.transform), 300f).gameObject;
		ui.pointAtext = Label("PointAText", ui.pointA.transform);
		ui.pointBtext = Label("PointBText", ui.pointB.transform);
		ui.scoreDistance2 = Label("ScoreDistance2", Make("ScoreMarker", ui.line.transform).transform);
		ui.bestDistance = Label("BestDistance", Make("BestMarker", ui.line.transform).transform);
		// Each medal has exactly one of the three flags set, taken from its name, and an Icon
		// child holding both its image and its multiplier label.
		foreach (string name in new[] { "ScoreMedal", "BestMedal", "NextMedal" }) {
			Medal medal = Make<Medal>(name, score);
			medal.isScoreMedal = name == "ScoreMedal";
			medal.isBestMedal = name == "BestMedal";
			medal.isNextMedal = name == "NextMedal";
			medal.goToSetActive = Make("Icon", medal.transform);
			medal.medalImage = medal.goToSetActive.AddComponent<Image>();
			medal.medalMultiplierText = Label(name + "Multiplier", medal.goToSetActive.transform);
		}
		ui.recordPanel = Labelled("RecordPanel", score, "New record!");
		ui.scorePlayButton = Labelled("ScorePlayButton", score, "Play again");
		ui.scorePlayButton.AddComponent<Button>().colors = new ColorBlock { normalColor = new Color(1f, 1f, 1f), pressedColor = new Color(0.5f, 0.5f, 0.5f) };

		// The options menu and the two buttons that open and close it, pausing and resuming.
		ui.optionsMenu = Make("OptionsMenu", canvas, false);
		Make<CurtainDoubleClick>("Curtain", ui.optionsMenu.transform);
		GameObject open = Labelled("MenuButtonOpen", ui.optionsMenu.transform, "Close menu");
		GameObject closed = Labelled("MenuButtonClosed", canvas, "Menu");
		ui.hudMenuButton = closed;
		// FindWithTag returns only an active object, and the two click handlers keep exactly one
		// of these buttons active at a time.
		open.tag = "MenuButtonOpen";
		closed.tag = "MenuButtonClosed";
		closed.AddComponent<HudButton>();
		closed.AddComponent<Button>().onClick.AddListener(() => {
			ui.optionsMenu.SetActive(true);
			closed.SetActive(false);
			game.PauseGame(true);
		});
		open.AddComponent<Button>().onClick.AddListener(() => {
			ui.optionsMenu.SetActive(false);
			closed.SetActive(true);
			game.PauseGame(false);
		});
		ui.contentPause = Labelled("ContentPause", canvas, "Paused", false);
		ui.loadingIndicator = Labelled("LoadingIndicator", canvas, "Loading", false);
		ui.loadingIndicator.AddComponent<RotateImageObject>();
		// The rest are plain objects that no script looks into.
		foreach (FieldInfo field in typeof(UIcontroller).GetFields()) {
			if (field.FieldType == typeof(GameObject) && field.GetValue(ui) == null) field.SetValue(ui, Make(field.Name, canvas));
		}

		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		// CameraFollow's Awake records this spot as the start position; while following, it copies
		// only the car's x and y and keeps z at -10.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().target = car.transform;

		// Prefabs are kept out of the running scene under an inactive holder.
		Transform prefabs = Make("Prefabs", null, false).transform;
		// Instantiate copies a prefab's own active flag, which is true, and puts the copy at the
		// root, so copies run while these originals stay idle under the holder.
		game.block0 = Make<Block>("Block0", prefabs).gameObject;
		game.block225 = Make<Block>("Block225", prefabs).gameObject;
		game.blockPit = Make<Block>("BlockPit", prefabs).gameObject;
		game.blockDown = Make<Block>("BlockDown", prefabs).gameObject;
		game.dirtPrefab = Make("Dirt", prefabs);
		game.checkpointPrefab = Make<Checkpoint>("Checkpoint", prefabs).gameObject;
		// Built without Make because the RectTransform must replace the plain transform before
		// parenting; added afterwards, the new transform would be missing from the parent's
		// children list.
		GameObject points = new GameObject("Points");
		points.AddComponent<RectTransform>();
		points.transform.SetParent(prefabs, false);
		Label("PointsText", points.transform);
		ui.pointsPrefab = points;
	}
}
