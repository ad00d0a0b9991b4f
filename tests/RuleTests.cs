/*
 * Checks the rules that the jobs depend on, with boundary and refused cases, sometimes several in
 * one test. Each case begins with Play.Start, so the state and PlayerPrefs are empty, then places
 * the game just inside or just outside a limit and reads what GameController and the UI do.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameState = GameController.GameState;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests {

	[Fact]
	public void MedalsStepEveryThousandAndDiamondsCountTheThousandsAboveFourThousand() {
		// A saved best distance, its medal and multiplier, then the next medal's mark and multiplier.
		var cases = new[] {
			(999, "", "", "bronze", "1000", ""),
			(1000, "bronze", "", "silver", "2000", ""),
			(2999, "silver", "", "gold", "3000", ""),
			(3000, "gold", "", "diamond", "4000", ""),
			(4999, "diamond", "", "diamond", "5000", "x2"),
			(6500, "diamond", "x3", "diamond", "7000", "x4"),
		};
		// Each case restarts and saves its record before a short run; for example, 6500 gives a
		// diamond marked x3, with the next diamond at 7000 marked x4.
		foreach ((int record, string best, string bestText, string next, string mark, string nextText) in cases) {
			Play.Start();
			Play.ToScore(record);
			Medal[] medals = Play.Root.GetComponentsInChildren<Medal>();
			Medal bestMedal = medals.Single(m => m.isBestMedal), nextMedal = medals.Single(m => m.isNextMedal);
			// The best medal is shown only for records of 1000 or more.
			Assert.Equal(best != "", bestMedal.goToSetActive.activeSelf);
			if (best != "") Assert.Equal(best, bestMedal.medalImage.sprite.name);
			Assert.Equal(bestText, bestMedal.medalMultiplierText.text);
			Assert.Equal(next, nextMedal.medalImage.sprite.name);
			Assert.Equal(nextText, nextMedal.medalMultiplierText.text);
			Assert.Equal(mark, Play.UI.pointBtext.text);
		}
	}

	[Fact]
	public void ARecordThatIsNotBeatenStays() {
		Play.Start();
		PlayerPrefs.SetInt("Record Speed", 999);
		// Records of 99999 m and 999 speed are above anything a short run reaches, so both stay
		// saved, neither record flag is set and no record panel shows.
		Play.ToScore(99999);
		Assert.Equal(99999, PlayerPrefs.GetInt("Record Distance"));
		Assert.Equal(999, PlayerPrefs.GetInt("Record Speed"));
		Assert.False(GameController.RecordDistance);
		Assert.False(GameController.RecordSpeed);
		Assert.False(Play.UI.recordPanel.activeSelf);
		Assert.True(Play.UI.bestDistance.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void PauseWorksOnlyInDriveWaitOrDrive() {
		Play.Start();
		Play.Hold(0.1f);
		// In the menu, pause is ignored; in DriveWait it works, but the engine is still silent
		// after unpausing; on the score screen it is ignored again.
		EngineHost.Send("PauseGame", true);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.UI.contentPause.activeSelf);

		Play.Press("Jump");
		EngineHost.Send("PauseGame", true);
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Send("PauseGame", false);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Game.audioEngine.isPlaying);

		Play.ToScore(0);
		EngineHost.Send("PauseGame", true);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ACarResetIsRefusedWithinAFifthOfASecondAndWhilePaused() {
		Play.Start();
		Play.Drive();
		Play.Press("Jump");
		// The second Jump comes two frames after the first, inside a fifth of a second, so only
		// one reset counts.
		Play.Press("Jump");
		Assert.Equal(1, GameController.ResetCount);
		Play.Hold(0.2f);
		EngineHost.Send("PauseGame", true);
		EngineHost.Send("ResetCar", null);
		Assert.Equal(1, GameController.ResetCount);
		EngineHost.Send("PauseGame", false);
		EngineHost.Send("ResetCar", null);
		Assert.Equal(2, GameController.ResetCount);
	}

	[Fact]
	public void ACheckpointCountsOnlyWhileDriving() {
		Play.Start();
		Play.Press("Jump");
		// A checkpoint in DriveWait leaves 14 seconds and makes no sound; once timed out, it
		// changes nothing.
		EngineHost.Send("Checkpoint", Vector3.zero);
		Assert.Equal(14f, GameController.TimeLeft);
		Assert.False(Play.Game.audioCheckpoint.isPlaying);

		Play.Hold(0.6f, "Horizontal");
		Play.Until(() => Play.State == GameState.TimeOut);
		float timeLeft = GameController.TimeLeft;
		EngineHost.Send("Checkpoint", Vector3.zero);
		Assert.Equal(timeLeft, GameController.TimeLeft);
	}

	[Fact]
	public void FlipHelpNeedsTwoSecondsTiltedAndComesOnceUntilAReset() {
		Play.Start();
		Play.Drive();
		Transform car = Play.Car.transform;
		GameObject help = Play.UI.helpFlipImage;
		car.rotation = Quaternion.Euler(new Vector3(0f, 0f, 100f));
		Play.Hold(1.9f, "Horizontal");
		// Levelling the car for 6 frames restarts the two-second count, so the next 1.9 seconds at
		// 240 degrees are not enough.
		car.rotation = Quaternion.identity;
		Play.Hold(0.1f, "Horizontal");
		car.rotation = Quaternion.Euler(new Vector3(0f, 0f, 240f));
		Play.Hold(1.9f, "Horizontal");
		Assert.False(help.activeSelf);
		Play.Hold(0.2f, "Horizontal");
		Assert.True(help.activeSelf);

		// Once shown and hidden, the help stays hidden while the car stays tilted; after a Jump
		// reset it comes again after 2 seconds.
		help.SetActive(false);
		Play.Hold(2.5f, "Horizontal");
		Assert.False(help.activeSelf);
		Play.Press("Jump");
		car.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		Play.Hold(2.1f, "Horizontal");
		Assert.True(help.activeSelf);
	}

	[Fact]
	public void LettingGoOfThePedalFreesItFromAHeldHudButton() {
		Play.Start();
		Play.Drive();
		EngineHost.Send("OnPointerDown", null);
		// Frames with no Horizontal held free the pedal from the held HUD button.
		Play.Hold(0.1f);
		Play.Hold(0.1f, "Horizontal");
		Assert.Equal(1f, Pedal.value);
	}

	[Fact]
	public void SoundIsOnAtTheStartWithNoSetting() {
		// With no Audio setting saved, the sound starts at full volume with the on sprite.
		Play.Start();
		Play.Hold(0.1f);
		Assert.Equal(1f, AudioListener.volume);
		AudioButton button = Play.Root.GetComponentInChildren<AudioButton>();
		Assert.Equal(button.onSprite, button.GetComponent<Image>().sprite);
	}
}
