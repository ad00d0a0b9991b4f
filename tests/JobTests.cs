/*
 * Plays the game through its scenes with the Play helper and checks one job in each test. Each
 * test restarts the program with emptied PlayerPrefs unless told to keep them, feeds frames of
 * held inputs through Play.Hold, Press and Until, and then reads the outcome from GameController's
 * statics, the UIcontroller fields and the engine's objects. Hold runs seconds times 60 frames, so
 * a pair such as 2.9 then 0.2 seconds puts a threshold between frame 174 and frame 186.
 * EngineHost.Send delivers the messages that buttons and platform events would send. The tests run
 * one at a time because they share one running game.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameState = GameController.GameState;

/// <summary>One test for each job of the game, through its scripts as scene 1 joins them.</summary>
public class JobTests {

	/// <summary>
	/// Unity's GetComponentsInChildren without includeInactive skips inactive objects, so this
	/// holds only the texts now shown, such as the "+10" and "-1" popups.
	/// </summary>
	static string[] Texts(Transform parent) {
		return parent.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
	}

	[Fact]
	public void SplashLoadsTheGameAfterThreeSecondsOrAtOnceOnAClick() {
		Play.Start(0);
		Play.Hold(2.9f);
		// Scene 0 is the splash, so Root, which is looked up by the GameController tag, stays null
		// until the game scene has loaded.
		Assert.Null(Play.Root);
		Play.Hold(0.2f);
		Assert.NotNull(Play.Root);

		Play.Start(0);
		// The click is held for 30 frames and the scene is still absent; it appears on the first
		// frame after the click ends.
		Play.Hold(0.5f, "Mouse0");
		Assert.Null(Play.Root);
		Play.Hold(1 / 60f);
		Assert.NotNull(Play.Root);
	}

	[Fact]
	public void JumpInTheMenuStartsARunWithTheHudShownAndTheCarAtItsStart() {
		Play.Start();
		Play.Hold(0.1f);
		Vector3 start = Play.Car.transform.position;
		// Moving the car away first shows that starting a run puts it back at the position it had
		// in the menu.
		Play.Car.transform.position = new Vector3(5f, 2f);
		Play.Press("Jump");
		Assert.Equal(GameState.DriveWait, Play.State);
		Assert.True(Play.UI.hud.gameObject.activeSelf);
		Assert.True(Play.UI.helpImage.activeSelf);
		Assert.False(Play.UI.menu.gameObject.activeSelf);
		Assert.True(Camera.main.GetComponent<CameraFollow>().enabled);
		Assert.Equal(start, Play.Car.transform.position);
	}

	[Fact]
	public void HoldingThePedalPastHalfASecondDrivesTheCarRight() {
		Play.Start();
		Play.Press("Jump");
		// After 24 frames of pedal the run is still waiting; by frame 36 it drives, so the
		// half-second threshold falls between them.
		Play.Hold(0.4f, "Horizontal");
		Assert.Equal(GameState.DriveWait, Play.State);
		Play.Hold(0.2f, "Horizontal");
		Assert.Equal(GameState.Drive, Play.State);
		Assert.True(Play.Game.audioEngine.isPlaying);
		float x = Play.Car.transform.position.x;
		Play.Hold(1f, "Horizontal");
		// With the pedal held for a full second the car covers between 6 and 8 units, and the
		// meter pointer turns to 45 degrees.
		Assert.InRange(Play.Car.transform.position.x - x, 6f, 8f);
		Assert.Equal(45f, Play.UI.meterPointer.transform.localRotation.eulerAngles.z);
	}

	[Fact]
	public void TrackBlocksArePlacedOneAUnitAheadOfTheCarFromReusedPools() {
		Play.Start();
		Play.Drive();
		Play.Hold(6f, "Horizontal");
		// Reads the private pool arrays by reflection, so the field names must match
		// GameController's fields exactly.
		GameObject[] Pool(string name) {
			return (GameObject[])typeof(GameController).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Play.Game);
		}
		float[] blocks = new[] { "block0s", "block225s", "blockPits", "blockDowns" }.SelectMany(Pool)
			.Where(b => b.activeSelf).Select(b => b.transform.position.x).ToArray();
		// The newest block sits 7 units ahead of the whole part of the car's x; for example, a car
		// at 40.6 gives a newest block at 47.
		int last = (int)Play.Car.transform.position.x + 7;
		Assert.Equal(last, blocks.Max());
		// No two active blocks share an x, so a reused block is always moved to a new place and
		// never doubled.
		Assert.Equal(blocks.Length, blocks.Distinct().Count());
		// Eleven dirt pieces taken in turn lie under the eleven newest blocks.
		Assert.Equal(Enumerable.Range(last - 10, 11).Select(x => (float)x), Pool("blockDirts").Select(d => d.transform.position.x).OrderBy(x => x));
		// The no-entry zone follows the oldest dirt piece, 10 units behind the newest block.
		Assert.Equal(last - 10, Play.Game.noEntryZone.transform.position.x);
	}

	[Fact]
	public void APassedCheckpointAddsTenSecondsWithASoundAndAPopup() {
		Play.Start();
		Play.Drive();
		// The run starts with 14 seconds; entering Drive takes 38 frames, but only some of them
		// count, so between 13.5 and 14 remain.
		Assert.InRange(GameController.TimeLeft, 13.5f, 14f);
		float before;
		// Steps one frame at a time until the checkpoint sound starts, with the time guard ending
		// the loop if no checkpoint comes before time runs out.
		do {
			before = GameController.TimeLeft;
			Play.Hold(1 / 60f, "Horizontal");
		} while (!Play.Game.audioCheckpoint.isPlaying && before > 0);
		// The step that adds the checkpoint also spends that frame's sixtieth of a second, so the
		// gain is just under 10.
		Assert.InRange(GameController.TimeLeft - before, 9.95f, 10f);
		Assert.Contains("+10", Texts(Play.UI.hud));
	}

	[Fact]
	public void HudShowsWholeSecondsAndDistanceAndTheMinusColourFromThreePointNine() {
		Play.Start();
		Play.Drive();
		Play.Hold(0.5f, "Horizontal");
		UIcontroller ui = Play.UI;
		// The casts truncate, so 13.7 seconds left shows as "13".
		Assert.Equal(((int)GameController.TimeLeft).ToString(), ui.timeLeftText.text);
		Assert.Equal(((int)GameController.DistanceTraveled).ToString(), ui.distance.text);
		Assert.Equal(ui.pointsPlusColor, ui.timeLeftText.color);
		// At 3.9 seconds the truncated text reads "3" and the colour has already turned to the
		// minus colour.
		Play.Until(() => GameController.TimeLeft <= 3.9f);
		Assert.Equal("3", ui.timeLeftText.text);
		Assert.Equal(ui.pointsMinusColor, ui.timeLeftText.color);
	}

	[Fact]
	public void JumpWhileDrivingOrTheRetryButtonResetsTheCarForASecond() {
		Play.Start();
		Play.Drive();
		Play.Hold(1f, "Horizontal");
		Transform car = Play.Car.transform;
		car.rotation = Quaternion.Euler(new Vector3(0f, 0f, 30f));
		float y = car.position.y, timeLeft = GameController.TimeLeft;
		Play.Press("Jump");
		// A reset lifts the car 0.3 units, levels its rotation, counts one reset and costs one
		// second plus the two frames of the press.
		Assert.Equal(y + 0.3f, car.position.y, 3);
		Assert.Equal(0f, car.rotation.eulerAngles.z);
		Assert.Equal(1, GameController.ResetCount);
		Assert.InRange(timeLeft - GameController.TimeLeft, 1f, 1.05f);
		Assert.True(Play.Game.audioReset.isPlaying);
		Assert.Contains("-1", Texts(Play.UI.hud));
		// After 18 more frames, which is past the refusal window, a reset sent as a message counts
		// again.
		Play.Hold(0.3f);
		EngineHost.Send("ResetCar", null);
		Assert.Equal(2, GameController.ResetCount);
	}

	[Fact]
	public void ACarTiltedForTwoSecondsShowsTheFlipHelp() {
		Play.Start();
		Play.Drive();
		Play.Car.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		// The car is upside down; the help stays hidden at frame 114 and shows by frame 126.
		Play.Hold(1.9f, "Horizontal");
		Assert.False(Play.UI.helpFlipImage.activeSelf);
		Play.Hold(0.2f, "Horizontal");
		Assert.True(Play.UI.helpFlipImage.activeSelf);
	}

	[Fact]
	public void TopAndAverageSpeedComeFromTheDistanceAndFlatOutIsSentOnce() {
		StringWriter output = Play.Start();
		Play.Drive();
		Play.Hold(3f, "Horizontal");
		// After about 3.6 seconds of full pedal the top speed has settled at 201.
		Assert.Equal(201, GameController.Highspeed);
		Play.Until(() => Play.State == GameState.TimeOut);
		// Distance over the elapsed time of the run, multiplied by 3.6, the factor from metres per
		// second to kilometres per hour, is what the average must match to within 1.
		float average = GameController.DistanceTraveled / (Time.time - Play.Game.startTime) * 3.6f;
		Assert.InRange(GameController.AvgSpeed, average - 1f, average + 1f);
		// Exactly one printed line carries the Flat Out stat, so it is sent once per run and not
		// on every fast frame.
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("kongregate.stats.submit(Flat Out, 1)"));
	}

	[Fact]
	public void OutOfTimeStopsTheMotorAndShowsTheScoreTwoSecondsLater() {
		Play.Start();
		Play.Drive();
		Play.Until(() => Play.State == GameState.TimeOut);
		Assert.Equal("Out of Time", Play.UI.timeLeftText.text);
		// Running out of time sets the motor speed to zero, stops the engine sound and replaces
		// the clock with "Out of Time".
		Assert.Equal(0f, Play.Car.GetComponent<Car>().motorJoint.motor.motorSpeed);
		Assert.False(Play.Game.audioEngine.isPlaying);
		// Still timed out after 1.9 seconds and on the score screen by 2.1.
		Play.Hold(1.9f);
		Assert.Equal(GameState.TimeOut, Play.State);
		Play.Hold(0.2f);
		Assert.Equal(GameState.Score, Play.State);
	}

	[Fact]
	public void ScoreScreenShowsTheRunTheBestAndTheNextMedalOnTheLine() {
		Play.Start();
		// A best of 2350 is saved before this short run, which does not beat it, so it stays the
		// best.
		Play.ToScore(2350);
		UIcontroller ui = Play.UI;
		Medal[] medals = Play.Root.GetComponentsInChildren<Medal>();
		Assert.Equal(ui.distance.text, ui.scoreDistance.text);
		Assert.Equal(GameController.Highspeed.ToString(), ui.scoreHighSpeed.text);
		Assert.Equal(GameController.AvgSpeed.ToString(), ui.scoreAvgSpeed.text);
		Assert.Equal("0", ui.scoreResets.text);
		Assert.Equal("2350", ui.bestDistance.text);
		Assert.False(medals.Single(m => m.isScoreMedal).goToSetActive.activeSelf);
		// 2350 falls in the silver band, so the best medal is silver and the next is gold, with
		// its mark of 3000 at point B.
		Assert.Equal(ui.silver, medals.Single(m => m.isBestMedal).medalImage.sprite);
		Assert.Equal(ui.gold, medals.Single(m => m.isNextMedal).medalImage.sprite);
		Assert.Equal("0", ui.pointAtext.text);
		Assert.Equal("3000", ui.pointBtext.text);
		float a = ui.pointA.transform.position.x, b = ui.pointB.transform.position.x;
		// Markers sit on a line from A (0 m) to B (3000 m) in proportion to distance; 2350 lies
		// 78.3 percent of the way along it.
		Assert.Equal(a + (b - a) * GameController.DistanceTraveled / 3000f, ui.scoreDistance2.transform.parent.position.x, 2);
		Assert.Equal(a + (b - a) * 2350f / 3000f, ui.bestDistance.transform.parent.position.x, 2);
	}

	[Fact]
	public void ABetterRunIsSavedBlinksAndEarnsItsMedal() {
		StringWriter output = Play.Start();
		Play.Drive();
		// The pedal is held until 1000 m are passed, then let go so that time runs out and the
		// score screen comes.
		Play.Until(() => GameController.DistanceTraveled >= 1000f, "Horizontal");
		Play.Until(() => Play.State == GameState.Score);
		UIcontroller ui = Play.UI;
		int distance = (int)GameController.DistanceTraveled;
		// The first run of a fresh save is a record, so distance, speed and the bronze key are
		// saved and the stats are printed.
		Assert.Equal(distance, PlayerPrefs.GetInt("Record Distance"));
		Assert.Equal(GameController.Highspeed, PlayerPrefs.GetInt("Record Speed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Got Bronze"));
		Assert.Contains("ExternalCall: kongregate.stats.submit(High Score, " + distance + ")", output.ToString());
		Assert.Contains("ExternalCall: kongregate.stats.submit(Bronze Medal, 1)", output.ToString());
		Color shown = ui.scoreDistance.color;
		Play.Hold(0.5f);
		// Within half a second the score distance changes colour, and one of the two colours is
		// the blink colour.
		Assert.NotEqual(shown, ui.scoreDistance.color);
		Assert.Contains(ui.blinkColor, new[] { shown, ui.scoreDistance.color });
		// Counting the 0.5 seconds before, the record panel is still shown 3.9 seconds into the
		// score screen and gone by 4.1.
		Play.Hold(3.4f);
		Assert.True(ui.recordPanel.activeSelf);
		Play.Hold(0.2f);
		Assert.False(ui.recordPanel.activeSelf);

		// A run that ends at 5500 m earns the key of the second thousand above the diamond limit.
		Play.Start();
		Play.Drive();
		// Waiting until under 0.1 seconds remain and then moving the car lets the run end at a
		// chosen distance without driving it.
		Play.Until(() => GameController.TimeLeft < 0.1f);
		// At 8 metres to a unit, x of 687.5 gives 5500 m.
		Play.Car.transform.position = new Vector3(5500f / 8f, Play.Car.transform.position.y, 0f);
		Play.Until(() => Play.State == GameState.Score);
		Assert.Equal(1, PlayerPrefs.GetInt("Got Diamond1"));
		// Only the key for that thousand is set, not the one below it.
		Assert.False(PlayerPrefs.HasKey("Got Diamond0"));
	}

	[Fact]
	public void JumpOnTheScoreScreenConfirmsThenRetriesAndRestartGameStartsFromAnywhere() {
		Play.Start();
		Play.ToScore(0);
		Button play = Play.UI.scorePlayButton.GetComponent<Button>();
		// The first Jump keeps the score screen and gives the play button its pressed colour as
		// its normal one; the second Jump starts the run and restores the colour.
		Play.Press("Jump");
		Assert.Equal(GameState.Score, Play.State);
		Assert.Equal(play.colors.pressedColor, play.colors.normalColor);
		Play.Press("Jump");
		Assert.Equal(GameState.DriveWait, Play.State);
		Assert.NotEqual(play.colors.pressedColor, play.colors.normalColor);

		Play.Hold(0.6f, "Horizontal");
		// RestartGame works even while paused in Drive: it goes back to DriveWait and sets the
		// time scale back to 1.
		EngineHost.Send("PauseGame", true);
		EngineHost.Send("RestartGame", null);
		Assert.Equal(GameState.DriveWait, Play.State);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndTheEngineAndShowsThePauseContent() {
		Play.Start();
		Play.Drive();
		EngineHost.Send("PauseGame", true);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.UI.contentPause.activeSelf);
		Assert.False(Play.Game.audioEngine.isPlaying);
		float timeLeft = GameController.TimeLeft;
		// With the time scale at 0, a second of frames with the pedal held leaves the clock
		// unchanged.
		Play.Hold(1f, "Horizontal");
		Assert.Equal(timeLeft, GameController.TimeLeft);
		EngineHost.Send("PauseGame", false);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.UI.contentPause.activeSelf);
		Assert.True(Play.Game.audioEngine.isPlaying);
	}

	[Fact]
	public void EscapeFocusLossAndTheCurtainOpenAndCloseTheOptionsMenu() {
		Play.Start();
		Play.Drive();
		GameObject options = Play.UI.optionsMenu;
		// Escape opens the options and freezes time; a second Escape closes them and lets time run
		// again.
		Play.Press("Escape");
		Assert.True(options.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Play.Press("Escape");
		Assert.False(options.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// Losing focus opens the options, and the first curtain click after that leaves them open;
		// only the second one closes them.
		EngineHost.Send("OnApplicationFocus", false);
		Assert.True(options.activeSelf);
		Play.Hold(0.1f);
		EngineHost.Send("OnCurtainClick", null);
		Assert.True(options.activeSelf);
		EngineHost.Send("OnCurtainClick", null);
		Assert.False(options.activeSelf);

		EngineHost.Send("OnApplicationPause", true);
		Assert.True(options.activeSelf);
	}

	[Fact]
	public void TheSoundSwitchMutesRestoresAndIsKeptForTheNextStart() {
		Play.Start();
		Play.Hold(0.1f);
		AudioButton button = Play.Root.GetComponentInChildren<AudioButton>();
		EngineHost.Send("SwitchAudio", null);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
		Assert.Equal(button.offSprite, button.GetComponent<Image>().sprite);
		// Save writes the file, which the next start keeps; without it the setting would not reach
		// the restarted program.
		PlayerPrefs.Save();

		Play.Start(keepPrefs: true);
		Play.Hold(0.1f);
		Assert.Equal(0f, AudioListener.volume);
		EngineHost.Send("SwitchAudio", null);
		Assert.Equal(1f, AudioListener.volume);
		// The restart made new objects, so the button must be found again before its sprite can be
		// read.
		button = Play.Root.GetComponentInChildren<AudioButton>();
		Assert.Equal(button.onSprite, button.GetComponent<Image>().sprite);
		EngineHost.Send("PlayButtonAudio", null);
		Assert.True(Play.Root.GetComponentInChildren<AudioPlayer>().buttonAudioSource.isPlaying);
	}

	[Fact]
	public void AHeldHudButtonKeepsThePedalAtZero() {
		Play.Start();
		Play.Drive();
		EngineHost.Send("OnPointerDown", null);
		Play.Hold(0.1f, "Horizontal");
		// While a HUD button is held down, the pedal reads 0 even with Horizontal held, and it
		// reads 1 once the button is let go.
		Assert.Equal(0f, Pedal.value);
		EngineHost.Send("OnPointerUp", null);
		Play.Hold(0.1f, "Horizontal");
		Assert.Equal(1f, Pedal.value);
	}

	[Fact]
	public void EachLinkOpensItsAddressInThePage() {
		StringWriter output = Play.Start();
		Play.Hold(0.1f);
		string[] links = { "RateGame", "OpenGooglePlay", "EmailSynelio", "FeedbackForm", "TwitterSynelio", "Credits" };
		foreach (string link in links) EngineHost.Send(link, null);
		// Each of the six link messages prints exactly one window.open line.
		Assert.Equal(links.Length, output.ToString().Split('\n').Count(line => line.StartsWith("ExternalEval: window.open(")));
	}

	[Fact]
	public void QuitSavesThePrefsForTheNextStartAndDeleteClearsThem() {
		Play.Start();
		Play.Hold(0.1f);
		PlayerPrefs.SetInt("Record Distance", 1234);
		EngineHost.Send("QuitGame", null);
		// QuitGame stops the host, and the value set before it is there after a restart that keeps
		// the prefs.
		Assert.False(EngineHost.Running);

		Play.Start(keepPrefs: true);
		Assert.Equal(1234, PlayerPrefs.GetInt("Record Distance"));
		EngineHost.Send("DeletePlayerPrefs", null);
		Assert.False(PlayerPrefs.HasKey("Record Distance"));
	}

	[Fact]
	public void MenuButtonsFillTheSlotsWithoutAndroidAndPlatformCheckObjectsGo() {
		Play.Start();
		Play.Hold(0.1f);
		MenuContent menu = Play.UI.menu.GetComponent<MenuContent>();
		// In this build the three slots hold the Play, Sound and Rate buttons; index 1 skips the
		// slot's own Transform, which comes first in the list.
		Assert.Equal(new[] { "PlayButton", "SoundButton", "RateButton" }, menu.slots.Select(s => s.GetComponentsInChildren<Transform>()[1].gameObject.name));
		Assert.All(menu.slots, s => Assert.Equal(s.position, s.GetComponentsInChildren<Transform>()[1].position));
		// Unity's bool conversion is false for a destroyed object, so the second button is gone,
		// and so is the PlatformCheck object, while PlatformCheckWeb stays.
		Assert.False(menu.buttons[1]);
		Assert.Null(Play.Root.GetComponentInChildren<PlatformCheck>());
		Assert.NotNull(Play.Root.GetComponentInChildren<PlatformCheckWeb>());
	}

	[Fact]
	public void VersionLabelShowsTheCurrentVersion() {
		Play.Start();
		Play.Hold(0.1f);
		Assert.Equal("Version 1.0.0", Play.Root.GetComponentInChildren<VersionText>().GetComponent<Text>().text);
	}

	[Fact]
	public void TheLoadingIndicatorHidesAfterTenSeconds() {
		Play.Start();
		Play.Hold(0.1f);
		// The indicator shows on loading and hides by itself between 9.9 and 10.1 seconds later.
		EngineHost.Send("OnLoading", null);
		Assert.True(Play.UI.loadingIndicator.activeSelf);
		Play.Hold(9.9f);
		Assert.True(Play.UI.loadingIndicator.activeSelf);
		Play.Hold(0.2f);
		Assert.False(Play.UI.loadingIndicator.activeSelf);
	}

	[Fact]
	public void SceneryIsResetEachRunAndTheCameraFollowsTheCar() {
		Play.Start();
		Play.Hold(0.1f);
		Assert.Equal(new Vector2(0.1f, -0.2f), Play.Car.rigidbody2D.centerOfMass);
		EngineHost.Send("OnLoading", null);
		Play.Hold(1f);
		// In one second the indicator turns about 200 degrees.
		Assert.InRange(Play.UI.loadingIndicator.transform.rotation.eulerAngles.z, 199f, 201f);

		Transform camera = Camera.main.transform;
		ParallaxBG sky = Play.Root.GetComponentInChildren<ParallaxBG>();
		Vector3 skyStart = sky.transform.localPosition;
		Play.Drive();
		Play.Hold(1f, "Horizontal");
		// After a second of driving, the camera's x equals the car's.
		Assert.Equal(Play.Car.transform.position.x, camera.position.x);
		sky.transform.localPosition = new Vector3(-5f, 3f);
		// A restart puts the camera back at (0, 0, -10) and returns the moved sky layer to its
		// first position.
		EngineHost.Send("RestartGame", null);
		Assert.Equal(new Vector3(0f, 0f, -10f), camera.position);
		Assert.Equal(skyStart, sky.transform.localPosition);
	}
}
