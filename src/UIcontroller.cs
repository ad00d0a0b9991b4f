/*
 * Drives the HUD, main menu and score screen from GameController's state. Update polls the current
 * state every frame and refreshes the timer and distance texts only while driving. OnStateChange
 * switches panels on entering a state: DriveWait resets the run through Init, and Score fills in
 * results, medal tiers and the progress line. The other On* handlers react to game events by
 * spawning floating point labels, blinking record texts, and showing hints, the loading indicator
 * or the menu. Init and BlinkRecords restore the text and play-button colors that Start caches,
 * and recordSwitch holds the blink phase that BlinkRecords and Init share.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class UIcontroller : MonoBehaviour {

	/// <summary>
	/// Seconds between color toggles in BlinkRecords, so one full blink cycle (highlight, then
	/// normal) takes 1 second.
	/// </summary>
	private const float blinkRate = 0.5f;
	/// <summary>
	/// Seconds after OnLoading shows the loading indicator until DisableLoadingIndicator hides it.
	/// </summary>
	private const float loadingIndicatorTimeout = 10f;
	/// <summary>
	/// Seconds the new-distance-record panel stays visible on the score screen before
	/// DisableRecordPanel hides it.
	/// </summary>
	private const float recordPanelVisibilityPeriod = 4f;

	#region Fields

	public Text distance;
	public Text timeLeftText;
	public Text scoreDistance;
	public Text scoreDistance2;
	public Text scoreDistance3;
	public Text scoreHighSpeed;
	public Text scoreAvgSpeed;
	public Text scoreResets;
	public Text bestDistance;
	public Text bestDistance2;
	public Text bestHighSpeed;
	public Text pointAtext;
	public Text pointBtext;

	public GameObject menuPlayButton;
	public GameObject menuRankButton;
	public GameObject menuAchButton;

	public GameObject scoreRateButton;
	public GameObject scoreRankButton;
	public GameObject scorePlayButton;
	public GameObject scoreAchButton;

	public GameObject hudRetryButton;
	public GameObject hudMenuButton;

	public GameObject shareButton;

	public Sprite bronze;
	public Sprite silver;
	public Sprite gold;
	public Sprite diamond;

	private ColorBlock scorePlayButtonColors;
	private Color scoreFontColor; // Color for regular text on score screen
	public Color blinkColor;
	public Color pointsPlusColor;
	public Color pointsMinusColor;

	public Canvas mainCanvas;

	public Transform hud;
	public Transform menu;

	/// <summary>
	/// Blink phase: when true, the next BlinkRecords tick applies blinkColor. Init resets it to
	/// true and every tick flips it.
	/// </summary>
	private bool recordSwitch;

	public GameObject pointsPrefab;

	public GameObject shareButtonIcon;

	public GameObject quitDialog;
	public GameObject scorePanel;
	public GameObject title;
	public GameObject copyright;
	public GameObject medal;
	public GameObject meterPointer;
	public GameObject optionsMenu;
	public GameObject loadingIndicator;

	public GameObject contentStart;
	public GameObject contentPause;
	public GameObject contentScore;

	public GameObject helpImage;
	public GameObject helpFlipImage;

	/// <summary>
	/// pointA and pointB mark the two ends of the score screen's progress line. UpdateLineSegment
	/// places markers between their x positions.
	/// </summary>
	public GameObject pointA;
	public GameObject pointB;
	public GameObject line;
	public GameObject scoreInfo;
	public GameObject recordPanel;

	#endregion


	// ====================================    Unity Messages    =========================================== //
	
	// Use this for initialization
	void Start () {
		// Captured once, before any blinking or Init recolors the text, so Init and BlinkRecords
		// can restore this editor color.
		this.scoreFontColor = this.scoreDistance.color; // Get the color from the editor and fonts.
		// Kept so Init can undo the pressed look that a Jump press gives the play button on the
		// score screen.
		scorePlayButtonColors = scorePlayButton.GetComponent<Button>().colors;
	}
	
	// Update is called once per frame
	void Update () {
		// Polled each frame. Only Drive refreshes the HUD, so the "Out of Time" text set on
		// entering TimeOut is not overwritten afterwards.
		switch (GameController.CurrentGameState) {
			case GameController.GameState.Menu:
				break;
			case GameController.GameState.DriveWait:
				break;
			case GameController.GameState.Drive:
				this.DoUI();
				break;
			case GameController.GameState.TimeOut:
				break;
			case GameController.GameState.Score:
				// Jump gives the play button its pressed color as its normal color, so it looks
				// held down until Init restores the cached colors on the next DriveWait.
				if (Input.GetButtonDown("Jump")) {
					ColorBlock cb = scorePlayButton.GetComponent<Button>().colors;
					if (GameController.RetryConfirm) { // waiting for confirmation?
						cb.normalColor = cb.pressedColor;
					} else {
						cb.normalColor = cb.pressedColor;
					}
					scorePlayButton.GetComponent<Button>().colors = cb;
				}
				break;
			default:
				Synelio.LogWarning("Incorrect game state");
				break;
		}

	}
	

	
	// ====================================    Methods    =========================================== //
	
	// This gets called every tick to update the HUD
	void DoUI() {
		// Casting truncates toward zero, so 12.8 seconds left shows as "12".
		timeLeftText.text = (int)GameController.TimeLeft + "";
		distance.text = (int)GameController.DistanceTraveled + "";

		// At 3.95 the display already reads "3" but keeps the plus color; from 3.9 down it
		// switches to the minus color.
		if (GameController.TimeLeft <= 3.9f) {
			timeLeftText.color = pointsMinusColor;
		} else {
			timeLeftText.color = pointsPlusColor;
		}
	}

	/// <summary>
	/// Resets the HUD and score screen for a new run: clears the live texts, undoes record blinking
	/// and the pressed play button, and hides the record panel and flip hint.
	/// </summary>
	void Init() {
		distance.text = string.Empty;
		timeLeftText.text = string.Empty;
		
		scoreDistance.color = scoreFontColor;
		scoreDistance2.color = scoreFontColor;
		scoreDistance3.color = scoreFontColor;
		bestDistance.color = scoreFontColor;
		bestDistance2.color = scoreFontColor;
		scoreHighSpeed.color = scoreFontColor;
		bestHighSpeed.color = scoreFontColor;

		scorePlayButton.GetComponent<Button>().colors = scorePlayButtonColors;

		this.line.SetActive(true);
		this.scoreInfo.SetActive(false);
		this.recordPanel.SetActive(false);
		// Starting at true makes the first blink of the next run use the highlight color.
		this.recordSwitch = true;
		this.helpFlipImage.SetActive(false);
	}

	// This is the UI controller for managing state. Mr God Object
	void OnStateChange(GameController.GameState newState) {
		// Each case shows or hides the panels for the state just entered; DriveWait resets the run
		// and Score builds the result screen.
		switch (newState) {
			case GameController.GameState.Menu:
				hud.gameObject.SetActive(false);
				menu.gameObject.SetActive(true);
				break;
			case GameController.GameState.DriveWait:
				DriveWaitInit();
				break;
			case GameController.GameState.Drive:
				this.helpImage.SetActive(false);
				break;
			case GameController.GameState.TimeOut:
				this.meterPointer.SetActive(false);
				// DoUI only runs in Drive, so this text stays until Init clears it on the next
				// DriveWait.
				this.timeLeftText.text = "Out of Time";
				break;
			case GameController.GameState.Score:
				ScoreInit();
				break;
			default:
				Synelio.LogWarning("Incorrect game state");
				break;
		}
	}

	/// <summary>
	/// Shows the HUD and the help image (hidden again on entering Drive), hides the menu and score
	/// content, then runs Init's resets.
	/// </summary>
	void DriveWaitInit() {
		this.helpImage.SetActive(true);
		this.contentStart.SetActive(false);
		this.contentScore.SetActive(false);
		hud.gameObject.SetActive(true);
		menu.gameObject.SetActive(false);
		scorePanel.SetActive(false);
		this.meterPointer.SetActive(true);
		Init();
	}
	
	void ScoreInit() {
		
		// The record panel shows for recordPanelVisibilityPeriod (4 s) and then is hidden by a
		// delayed call.
		if (GameController.RecordDistance) {
			this.recordPanel.SetActive(true);
			this.Invoke("DisableRecordPanel", UIcontroller.recordPanelVisibilityPeriod);
		}

		this.contentStart.SetActive(false);
		this.contentPause.SetActive(false);
		this.contentScore.SetActive(true);

		hud.gameObject.SetActive(false);
		scorePanel.SetActive(true);
		// The score copies the HUD's already-truncated distance text instead of reformatting
		// DistanceTraveled.
		scoreDistance.text = distance.text;
		scoreDistance2.text = distance.text;
		scoreDistance3.text = distance.text;
		scoreHighSpeed.text = GameController.Highspeed + "";
		scoreAvgSpeed.text = GameController.AvgSpeed + "";
		scoreResets.text = GameController.ResetCount + "";

		this.UpdateMedals("scoreMedal", (int)GameController.DistanceTraveled);


		// PlayerPrefs.GetInt returns 0 for a missing key, so with no stored record the best
		// distance reads 0 and the progress line ends at 1000.
		int r = PlayerPrefs.GetInt("Record Distance");
		bestDistance.text = r+"";
		bestDistance2.text = r+"";
		bestHighSpeed.text = PlayerPrefs.GetInt("Record Speed") + "";

		this.UpdateMedals("bestMedal", r);
		
		UpdateLineSegment(r);
	}

	/// <summary>
	/// Picks the highest tier the value reaches, checking from diamond down, and broadcasts active
	/// state, sprite and text to receivers on this object or its children under the destination's
	/// prefix. Below bronzeLimit the medal is deactivated and its text cleared.
	/// </summary>
	void UpdateMedals(string destination, int medalValue) {
		string text = String.Empty;
		bool enabled = true;
		Sprite sprite = null;
		if (medalValue >= GameController.diamondLimit) {
			sprite = this.diamond;
			// One diamond at diamondLimit plus one per full diamondLimitAddition above it: exactly
			// diamondLimit gives 1 (no text), and diamondLimit plus twice the addition gives 3,
			// shown as "x3".
			int diamonds = (int)((medalValue - GameController.diamondLimit + GameController.diamondLimitAddition) / GameController.diamondLimitAddition);
			if (diamonds > 1) { // Show multipliers
				text = "x" + diamonds;
			}
		} else if (medalValue >= GameController.goldLimit) {
			sprite = this.gold;
		} else if (medalValue >= GameController.silverLimit) {
			sprite = this.silver;
		} else if (medalValue >= GameController.bronzeLimit) {
			sprite = this.bronze;
		} else {
			enabled = false;
		}
		
		if (destination.Equals("scoreMedal")) {

			BroadcastMessage("SetScoreMedalActive", enabled);
			// Below bronze there is no sprite, so the receiver keeps its previous sprite and is
			// only deactivated.
			if (sprite) {
				BroadcastMessage("SetScoreMedalSprite", sprite);
			}
			BroadcastMessage("SetScoreMedalText", text);

		} else if (destination.Equals("bestMedal")) {

			BroadcastMessage("SetBestMedalActive", enabled);
			if (sprite) {
				BroadcastMessage("SetBestMedalSprite", sprite);
			}
			BroadcastMessage("SetBestMedalText", text);

		} else if (destination.Equals("nextMedal")) {

			BroadcastMessage("SetNextMedalActive", enabled);
			if (sprite) {
				BroadcastMessage("SetNextMedalSprite", sprite);
			}
			BroadcastMessage("SetNextMedalText", text);

		} else {
			Synelio.LogWarning("GameController: Unknown destination");
		}
	}

	/// <summary>
	/// Scales the progress line from 0 to the next whole thousand above the record, and slides the
	/// current-run and best markers along it.
	/// </summary>
	void UpdateLineSegment(int recordDistanceInt) {
		float beginPoint = 0;
		// Integer division floors the record to thousands before FloorToInt, so the end is always
		// the next thousand above it: 2350 gives 3000, 3000 gives 4000, and 0 gives 1000, which
		// keeps the divisor non-zero.
		float endPoint = Mathf.FloorToInt(recordDistanceInt/1000)*1000 + 1000;
		UpdateMedals("nextMedal", (int)endPoint);

		Vector3 scorePos = this.scoreDistance2.transform.parent.position;
		// Example: 1500 traveled with an end of 3000 gives 0.5, the midpoint. Mathf.Lerp clamps
		// progress to 0..1, so a distance past the end sits at pointB.
		float progress = ((GameController.DistanceTraveled) - beginPoint) / (endPoint - beginPoint);
		scorePos.x = Mathf.Lerp(this.pointA.transform.position.x, this.pointB.transform.position.x, progress);
		this.scoreDistance2.transform.parent.position = scorePos;
		
		// With a new distance record only the current-run marker is shown; otherwise the best
		// marker is placed from the stored record the same way.
		if (GameController.RecordDistance) {
			bestDistance.transform.parent.gameObject.SetActive(false);
		} else {
			bestDistance.transform.parent.gameObject.SetActive(true);
			scorePos = this.bestDistance.transform.parent.position;
			progress = (recordDistanceInt - beginPoint) / (endPoint - beginPoint);
			scorePos.x = Mathf.Lerp(this.pointA.transform.position.x, this.pointB.transform.position.x, progress);
			this.bestDistance.transform.parent.position = scorePos;
		}

		
		this.pointAtext.text = ((int)beginPoint).ToString();
		this.pointBtext.text = ((int)endPoint).ToString();
	}

	private void OnNewRecord() {
		// The IsInvoking check keeps a single repeating blink; a second schedule would flip
		// recordSwitch extra times per interval.
		if (!IsInvoking("BlinkRecords")) {
			InvokeRepeating("BlinkRecords", blinkRate, blinkRate);
		}
	}

	private void OnPauseGame(bool startPause) {
		if (startPause) {
			this.contentPause.SetActive(true);
		} else {
			this.contentPause.SetActive(false);
		}
	}

	private void OnEscPressed() {
		// Clicks the button tagged MenuButtonOpen when the options menu is active, otherwise the
		// one tagged MenuButtonClosed.
		GameObject btnOpen = GameObject.FindWithTag("MenuButtonClosed");

		if (optionsMenu.activeSelf) {
			GameObject btn = GameObject.FindWithTag("MenuButtonOpen");
			btn.GetComponent<Button>().onClick.Invoke();
		} else {
			btnOpen.GetComponent<Button>().onClick.Invoke();
		}
	}

	private void OnNewSpeedRecord() {
		if (!IsInvoking("BlinkRecords")) {
			InvokeRepeating("BlinkRecords", blinkRate, blinkRate);
		}
	}

	private void OnLoading() {
		// The activeSelf check schedules only one hide per showing, so repeated OnLoading calls
		// neither restart nor stack the timeout.
		if (!loadingIndicator.activeSelf) {
			loadingIndicator.SetActive(true);
			Invoke("DisableLoadingIndicator", loadingIndicatorTimeout);
		}
	}

	/// <summary>
	/// Checkpoints spawn a "+cpTimeAddition" label at the car. Resets spawn a "-resetPenalty" label
	/// and also clear the flip hint that OnCarFlip shows.
	/// </summary>
	private void OnCheckpoint(Vector3 pos) {
		this.CreatePoints(pos, true);
	}

	private void OnPlayerReset(Vector3 pos) {
		this.CreatePoints(pos, false);
		this.helpFlipImage.SetActive(false);
	}
	
	private void OnCarFlip() {
		this.helpFlipImage.SetActive(true);
	}

	/// <summary>
	/// Going to the background (pause true) and losing focus both go through InvokeDriveMenuButton,
	/// which acts only during Drive.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		Synelio.Log("OnApplicationPause: " + pauseStatus);
		if (pauseStatus) {
			this.InvokeDriveMenuButton();
		}
	}
	
	private void OnApplicationFocus(bool focusStatus) {
		Synelio.Log("OnApplicationFocus: " + focusStatus);
		if (!focusStatus) {
			this.InvokeDriveMenuButton();
		}
	}
	
	private void InvokeDriveMenuButton () {
		if (GameController.CurrentGameState == GameController.GameState.Drive) {
			GameObject btnOpen = GameObject.FindWithTag("MenuButtonClosed");
			// Skipped when no MenuButtonClosed object is found or the options menu is already
			// active.
			if (btnOpen && !optionsMenu.activeSelf) {
				btnOpen.GetComponent<Button>().onClick.Invoke();
			}
		}
	}
	
	/// <summary>
	/// Clicks the button tagged MenuButtonOpen.
	/// </summary>
	private void InvokeOpenMenuButton () {
		GameObject btn = GameObject.FindWithTag("MenuButtonOpen");
		btn.GetComponent<Button>().onClick.Invoke();
	}

	private void CreatePoints(Vector3 pos, bool positive) {
		// Spawns a floating label under the HUD at the car's on-screen position.
		CanvasScaler scaler = mainCanvas.GetComponent<CanvasScaler>();
		GameObject o = Instantiate(pointsPrefab) as GameObject;
		o.transform.SetParent(this.hud);
		
		Vector3 carPos = Camera.main.WorldToScreenPoint(pos);
		// WorldToScreenPoint gives pixels. Multiplying by reference width over screen width
		// converts them to canvas units; for example, a reference width of 800 on a 1600-pixel
		// screen turns x 1200 into 600.
		carPos *= scaler.referenceResolution.x / Screen.width;
		o.GetComponent<RectTransform>().anchoredPosition = carPos;
		// SetParent keeps the world position by default, which can alter local size and scale, so
		// both are reset after parenting.
		o.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		o.GetComponent<RectTransform>().localScale = Vector2.one;
		if (positive) {
			o.GetComponentInChildren<Text>().text = "+" + GameController.cpTimeAddition;
			o.GetComponentInChildren<Text>().color = pointsPlusColor;
		} else {
			o.GetComponentInChildren<Text>().text = "-" + GameController.resetPenalty;
			o.GetComponentInChildren<Text>().color = pointsMinusColor;
		}
	}
	
	private void DisableLoadingIndicator() {
		this.loadingIndicator.SetActive(false);
	}

	private void DisableRecordPanel() {
		this.recordPanel.SetActive(false);


	}

	/// <summary>
	/// Runs every blinkRate while scheduled. It toggles the distance texts only when RecordDistance
	/// is set, and the speed texts only when RecordSpeed is set, between blinkColor and the cached
	/// font color.
	/// </summary>
	private void BlinkRecords() {
		if (GameController.RecordDistance) {
			if (recordSwitch) {
				scoreDistance.color = blinkColor;
				scoreDistance2.color = blinkColor;
				scoreDistance3.color = blinkColor;
				bestDistance.color = blinkColor;
				bestDistance2.color = blinkColor;
			} else {
				scoreDistance.color = scoreFontColor;
				scoreDistance2.color = scoreFontColor;
				scoreDistance3.color = scoreFontColor;
				bestDistance.color = scoreFontColor;
				bestDistance2.color = scoreFontColor;
			}
		}
		
		if (GameController.RecordSpeed) {
			if (recordSwitch) {
				scoreHighSpeed.color = blinkColor;
				bestHighSpeed.color = blinkColor;
			} else {
				scoreHighSpeed.color = scoreFontColor;
				bestHighSpeed.color = scoreFontColor;
			}
		}
		
		// Flips even when neither flag is set, so the phase keeps advancing.
		recordSwitch = !recordSwitch;
	}
}
