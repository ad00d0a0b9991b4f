/*
 * Runs a drive-against-the-clock game through a state machine of Menu, DriveWait, Drive, TimeOut
 * and Score. StateChange broadcasts each new state to children, runs that state's setup, then
 * records it; Update and FixedUpdate branch on the recorded state. While driving, the track is
 * built one block per frame ahead of the car from fixed pools of reused blocks. Each block's type
 * adds to a timer that places a checkpoint worth extra time. Distance is the car's x times 8. At
 * timeout, records and medal preferences are saved and stats are sent to the hosting page.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
	public enum GameState { Menu, DriveWait, Drive, TimeOut, Score }
	public static GameState CurrentGameState
	{
		get;
		private set;
	}


	// GENERATE LEVEL
	private const float carSizeCompensation = 8f;
	/// <summary>
	/// Each block type has a pool of this many instances reused in turn, so at most 11 of one type
	/// are on the track at once.
	/// </summary>
	private const int maxBlocks = 11;
	/// <summary>
	/// How many whole units ahead of the car's x the track is kept built.
	/// </summary>
	private const int viewDistance = 7;
	private Vector3 initPlayerPos;
	// blocks and indexes
	private GameObject[] block0s;
	private int block0Index;
	private GameObject[] block225s;
	private int block225Index;
	private GameObject[] blockPits;
	private int blockPitIndex;
	private GameObject[] blockDowns;
	private int blockDownIndex;
	private GameObject[] blockDirts;
	private int blockDirtIndex;
	// prefabs
	public GameObject block0;
	public GameObject block225;
	public GameObject blockPit;
	public GameObject blockDown;
	public GameObject dirtPrefab;
	// genereate block internal
	private int lastBlockPosition; // lastValue of playerX. This is a array index value! Actual value is lastBlockPosition * carSizeCompemsation
	private float lastPosY;
	/// <summary>
	/// These record whether the last block was an up or a down slope; GenerateBlock uses them to
	/// set the next block's height.
	/// </summary>
	private bool halfUp;
	private bool halfDown;

	// CHECKPOINTS
	public GameObject checkpointPrefab;
	private GameObject checkpoint;
	/// <summary>
	/// Amount of checkpointTimer needed for the next checkpoint; it starts at 27 in Init and grows
	/// by 0.4 per checkpoint, so checkpoints get farther apart.
	/// </summary>
	private float checkpointInterval;
	public const float cpTimeAddition = 10f;
	private const float checkpointIntervalIncrease = 0.4f;
	/// <summary>
	/// Accumulates per-block handicaps (0.5 down, 1.65 up, 0.9 flat), not seconds.
	/// </summary>
	private float checkpointTimer;

	//TIME
	public static float TimeLeft
	{
		get;
		private set;
	}

	// SCORE
	public static bool RetryConfirm
	{
		get;
		private set;
	}
	public static bool RecordDistance
	{
		get;
		private set;
	}
	public static bool RecordSpeed
	{
		get;
		private set;
	}
	public static int ResetCount
	{
		get;
		private set;
	}
	public const float resetPenalty = 1f; // reset penalty for Score scene


	private bool flatoutGiven = false; // give flatout achievement on 200km/h
	private const float flatoutLimit = 200f; // flatout limit
	public static float DistanceTraveled
	{
		get;
		private set;
	}
	public static int Highspeed
	{
		get;
		private set;
	}
	public static int AvgSpeed
	{
		get;
		private set;
	}

	/// <summary>
	/// Per-block amounts added to checkpointTimer; downHandicap is also the half-step height used
	/// for slopes.
	/// </summary>
	private const float downHandicap = 0.5f;
	private const float upHandicap = 1.65f;
	private const float forwardHandicap = 0.9f;
	/// <summary>
	/// Distance thresholds in the same units as DistanceTraveled; ScoreInit picks the highest one
	/// reached.
	/// </summary>
	public const float diamondLimit = 4000;
	public const float diamondLimitAddition = 1000;
	public const float goldLimit = 3000;
	public const float silverLimit = 2000;
	public const float bronzeLimit = 1000;

	//SHARE
	private const int shareTriggerDistance = 800;


	//SOUNDS
	public AudioSource audioCheckpoint;
	public AudioSource audioReset;
	public AudioSource audioEngine;
	public AudioSource audioRecord;



	public int debugCountUp,debugCountForward,debugCountDown;
	/// <summary>
	/// Resets everything for a new run. The car returns to its starting pose with zero velocity on
	/// all child bodies, and every pooled block is hidden. Pool indexes, generation state, scores
	/// and records are reset, the timer goes back to 14 seconds and the pedal is cleared. Pending
	/// invokes are cancelled, and the no-entry zone is parked off the track at (-50, -50).
	/// </summary>
	void Init()
	{
		// car
		playerCar.transform.position = initPlayerPos;
		playerCar.transform.rotation = Quaternion.identity;

		Rigidbody2D[] rigidBodies = playerCar.gameObject.GetComponentsInChildren<Rigidbody2D>();
		foreach (Rigidbody2D body in rigidBodies) {
			body.velocity = Vector3.zero;
			body.angularVelocity = 0;
		}
		playerCar.GetComponent<Car>().GameOver();

		// blocks
		block0Index = 0;
		block225Index = 0;
		blockDirtIndex = 0;
		blockDownIndex = 0;
		blockPitIndex = 0;


		// The track counter starts at 6, so the first generated block sits at x 7.
		lastBlockPosition = 6;
		lastPosY = 0;
		TimeLeft = 14;
		halfUp = false;
		halfDown = false;

		for (int i=0; i< maxBlocks; i++) {
			block0s[i].gameObject.SetActive(false);
			block225s[i].gameObject.SetActive(false);
			blockPits[i].gameObject.SetActive(false);
			blockDowns[i].gameObject.SetActive(false);
			blockDirts[i].gameObject.SetActive(false);

		}

		checkpointInterval = 27;
		checkpointTimer = 0;

		RetryConfirm = false;
		debugCountUp = 0;
		debugCountForward = 0;
		debugCountDown = 0;
		ResetCount = 0;
		DistanceTraveled = 0;
		// Reference for DriveWait's half-second delay before driving can start; DriveInit later
		// overwrites it with Time.time.
		startTime = Time.timeSinceLevelLoad;
		Highspeed = 0;
		highspeedCheckTime = 0;


		RecordDistance = false;
		RecordSpeed = false;

		
		Pedal.value = 0;
		Pedal.referenceCounter = 0;


		// Removes a pending ShowScore, so a restart during the two-second timeout cannot jump to
		// Score afterwards.
		CancelInvoke();
		BroadcastMessage("ResetParallax");
		noEntryZone.transform.position = new Vector3(-50f,-50f);
	}

	/// <summary>
	/// Caches the car component and start position, creates the single checkpoint parked at x -50,
	/// and instantiates 11 inactive copies of each block prefab for the pools. Init walks these
	/// arrays, so it must not run before this.
	/// </summary>
	void Start() {
		playerCarComponent = playerCar.GetComponent<Car>();

		initPlayerPos = playerCar.transform.position;
		checkpoint = Instantiate(checkpointPrefab, new Vector3(-50f, 0f, 0f), Quaternion.identity) as GameObject;
		checkpoint.transform.parent = gameObject.transform;
		block0s = new GameObject[maxBlocks];
		block225s = new GameObject[maxBlocks];
		blockPits = new GameObject[maxBlocks];
		blockDowns = new GameObject[maxBlocks];
		blockDirts = new GameObject[maxBlocks];
		for (int i=0; i< maxBlocks; i++) {
			
			block0s [i] = Instantiate(block0,Vector3.zero,Quaternion.identity) as GameObject;
			block0s[i].gameObject.SetActive(false);
			
			block225s [i] = Instantiate (block225, Vector3.zero, Quaternion.identity) as GameObject;
			block225s[i].gameObject.SetActive(false);
			
			blockPits [i] = Instantiate (blockPit, Vector3.zero, Quaternion.identity) as GameObject;
			blockPits[i].gameObject.SetActive(false);
			
			blockDowns [i] = Instantiate (blockDown, Vector3.zero, Quaternion.identity) as GameObject;
			blockDowns[i].gameObject.SetActive(false);
			
			blockDirts [i] = Instantiate (dirtPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			blockDirts[i].gameObject.SetActive(false);
		}

		// expand orthographic camera
		float referenceAspect = 2f/3f;

		Camera.main.orthographicSize = (Camera.main.orthographicSize/referenceAspect) * (Camera.main.pixelHeight/Camera.main.pixelWidth);
		
	}


	/// <summary>
	/// Listeners and the setup code still read the previous CurrentGameState, because the broadcast
	/// and the setup both run before the new state is stored.
	/// </summary>
	void StateChange(GameState newState)
	{
		BroadcastMessage("OnStateChange",newState); // if parameter is GameState value!
		switch (newState) {
		case(GameState.Menu):break;
		case(GameState.DriveWait):
			
			DriveWaitInit();
			break;
		case(GameState.Drive):
			DriveInit();
			break;
		case(GameState.TimeOut):
			TimeOutInit();
			break;
		case(GameState.Score):
			ScoreInit();
			break;
		default:Synelio.LogWarning("Incorrect game state");break;
		}
		CurrentGameState = newState;
	}

	void DriveWaitInit()
	{
		// Camera following is turned back on here because ScoreInit turns it off.
		Camera.main.GetComponent<CameraFollow>().enabled = true;
		Init ();
	}

	void DriveInit()
	{
		// Starts the clock used by TimeOutInit's average speed.
		startTime = Time.time;
		audioEngine.Play();
	}

	/// <summary>
	/// Schedules Score in 2 seconds and computes the average speed in km/h from distance and
	/// driving time, then saves records before stopping the car and engine. Example: 1000 m in 60 s
	/// gives runsPerMinute 1 and AvgSpeed 1000 * 1 * 60 / 1000 = 60.
	/// </summary>
	void TimeOutInit()
	{
		Invoke("ShowScore",2f);
		float runsPerMinute = 60.0f/(Time.time - startTime);
		AvgSpeed = (int)(DistanceTraveled*runsPerMinute*60.0f/1000.0f);
		UpdateRecords();

		playerCar.GetComponent<Car>().GameOver();
		audioEngine.Stop();

	}
	/// <summary>
	/// Plays the record sound, fixes the camera at a set score view with following off, and marks
	/// the highest medal reached in preferences before reporting it to the hosting page. Example:
	/// 2500 m misses gold but passes silverLimit, so only "Got Silver" is set.
	/// </summary>
	void ScoreInit()
	{
		if (RecordDistance) audioRecord.Play();

		Camera.main.transform.position = new Vector3 (2.277309f, -2.5436f, Camera.main.transform.position.z);
		Camera.main.GetComponent<CameraFollow>().enabled = false;

		if (DistanceTraveled >= diamondLimit) {
			// Each 1000 m above the diamond limit selects a separate key; 4000 to 4999 m gives
			// index 0, and 5000 to 5999 m gives 1.
			int keyIndex = (int)((DistanceTraveled-diamondLimit)/diamondLimitAddition);
			if (PlayerPrefs.GetInt("Got Diamond"+keyIndex)!=1)	//diamond medal
				PlayerPrefs.SetInt("Got Diamond"+keyIndex,1);
			Application.ExternalCall("kongregate.stats.submit","Diamond",1);

		} else if (DistanceTraveled >= goldLimit) {
			if (PlayerPrefs.GetInt("Got Gold")!=1)	//gold medal
				PlayerPrefs.SetInt("Got Gold",1);
			Application.ExternalCall("kongregate.stats.submit","Gold Medal",1);

		} else if (DistanceTraveled >= silverLimit) {
			if (PlayerPrefs.GetInt("Got Silver")!=1)	//silver medal
				PlayerPrefs.SetInt("Got Silver",1);
			Application.ExternalCall("kongregate.stats.submit","Silver Medal",1);

		} else if (DistanceTraveled >= bronzeLimit) {
			if (PlayerPrefs.GetInt("Got Bronze")!=1)	//bronze medal
				PlayerPrefs.SetInt("Got Bronze",1);
			Application.ExternalCall("kongregate.stats.submit","Bronze Medal",1);

		}
	}


	/// <summary>
	/// Escape is checked in every state. Menu and Score start a run on Jump, and Score needs two
	/// presses via RetryConfirm. DriveWait holds the car until there is horizontal input, a
	/// positive pedal and 0.5 s since the reset, and never while paused. Drive counts down time,
	/// grows the track, updates the car and checkpoints, and measures distance.
	/// </summary>
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			BroadcastMessage("OnEscPressed");
			AnalyticsButtonClicked("Escape Pressed");
		}
		switch (CurrentGameState) {
		case(GameState.Menu):
			if(Input.GetButtonDown("Jump")) StartGame();
			break;
		case(GameState.DriveWait):
			// Zeroing velocity every frame keeps the car in place until driving starts.
			playerCar.rigidbody2D.velocity = Vector3.zero;
			if (Time.timeScale != 0 && (Input.GetButton("Horizontal") && Pedal.value > 0.0f && ((Time.timeSinceLevelLoad - startTime) > 0.5f)))
				StateChange(GameState.Drive);
			break;
		case(GameState.Drive):
			TimeLeft -= Time.deltaTime;
			if(TimeLeft <= 0) {
				StateChange(GameState.TimeOut);
				// Returning here skips generation and car updates on the frame the run ends.
				return;
			}
			GenerateBlock();
			
			playerCarComponent.PlayerUpdate();
			
			CheckCheckPoint();
			// Distance is measured from world x 0, not from the start position, scaled by
			// carSizeCompensation.
			DistanceTraveled = playerCar.transform.position.x* carSizeCompensation;
			break;
		case(GameState.TimeOut):
			// The track keeps growing during the two-second timeout, so a car that is still
			// rolling does not run off the end.
			GenerateBlock();
			break;
		case(GameState.Score):
			playerCar.rigidbody2D.velocity = Vector3.zero;
			if(Input.GetButtonDown("Jump")) {
				if (!RetryConfirm) {
					RetryConfirm = true;
				} else {
					StartGame();
				}	
			}
			break;
		default:Synelio.LogWarning("Incorrect game state");break;
		}
	}

	public GameObject playerCar;
	private Car playerCarComponent;
	/// <summary>
	/// During Drive, runs car physics and estimates speed from how far the car's x moved in one
	/// fixed step. A highspeedCheckTime of 0, as set by Init, marks the first step, which only
	/// records the position. Example: 0.1 m in a 0.02 s step gives 3000 steps per minute and 0.1 *
	/// 3000 * 60 / 1000 = 18 km/h.
	/// </summary>
	void FixedUpdate()
	{
		switch (CurrentGameState) {
		case(GameState.Menu):break;
		case(GameState.DriveWait):break;
		case(GameState.Drive):
			playerCarComponent.PlayerFixedUpdate();
			
			// calculate speed by distance traveled
			if (highspeedCheckTime==0) {
				highspeedCheckTime = Time.time;
				previousCarPosX = playerCar.transform.position.x * carSizeCompensation;
			} else {
				float stepsPerMinute = 60.0f / Time.deltaTime;		// used to calculate KM/h
				//calculate speed
				float distance = playerCar.transform.position.x* carSizeCompensation - previousCarPosX;	// travelled this fixed update
				previousCarPosX = playerCar.transform.position.x * carSizeCompensation;	// current position for next iteration
				float speed = (distance * stepsPerMinute * 60.0f) / 1000.0f;			// km/h
				// Rolling backward gives a negative speed, which counts as 0.
				speed = Mathf.Max(0,speed);
				//give KM achievements
				if (speed > Highspeed) Highspeed = (int)speed;
				// Init does not reset flatoutGiven, so this is sent at most once while the game
				// runs.
				if (!flatoutGiven && speed >= flatoutLimit) {
					flatoutGiven = true;
					Application.ExternalCall("kongregate.stats.submit","Flat Out",1);
				}
			}
			
			break;
		case(GameState.TimeOut):break;
		case(GameState.Score):break;
		default:Synelio.LogWarning("Incorrect game state");break;
		}
	}
	private float previousCarPosX;
	public float startTime;
	public float highspeedCheckTime;
	public float currentSpeed;

	public GoogleAnalyticsV3 googleAnalytics;




	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so any positive first distance or speed
	/// becomes a record; distance is compared after truncation to int.
	/// </summary>
	void UpdateRecords()
	{
		string key = "Record Distance";
		if (PlayerPrefs.GetInt(key) < (int)DistanceTraveled) {
			BroadcastMessage("OnNewRecord");
			PlayerPrefs.SetInt(key,(int)DistanceTraveled);
			RecordDistance = true;
			Application.ExternalCall("kongregate.stats.submit","High Score",(int)DistanceTraveled);
		}
		key = "Record Speed";
		if (PlayerPrefs.GetInt(key) < Highspeed) {
			BroadcastMessage("OnNewSpeedRecord");
			PlayerPrefs.SetInt(key,Highspeed);
			RecordSpeed = true;
		}

	}

	public void AnalyticsButtonClicked(string actionName) {
	}

	/// <summary>
	/// Puts the camera back at its start, unfreezes time and stops the engine sound, then starts a
	/// new run.
	/// </summary>
	public void RestartGame()
	{
		Camera.main.GetComponent<CameraFollow>().StartPosition();
		
		Time.timeScale = 1;
		audioEngine.Stop();
		
		StartGame();
	}

	public void StartGame()
	{
		StateChange(GameState.DriveWait);
	}
	
	private void ShowScore()
	{
		StateChange(GameState.Score);

	}
	
	public void QuitGame()
	{
		Application.Quit();
	}

	public void RateGame() {
		Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=com.example.rally','_top')");
		AnalyticsButtonClicked("Rate");

	}

	public void OpenGooglePlay() {
		Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=com.example.rally','_top')");
		AnalyticsButtonClicked("Google Play");
	}

	public void EmailSynelio()
	{
		Application.ExternalEval("window.open('mailto:feedback@studio.example?subject=2D Rally Feedback&body=Hey, fix this please: ','_top')");
		AnalyticsButtonClicked("Email");
	}

	public void FeedbackForm() {
		Application.ExternalEval("window.open('https://docs.google.com/forms/d/FEEDBACK_FORM_ID/viewform?usp=send_form','_top')");
		AnalyticsButtonClicked("Feedback Form");
	}
	
	public void TwitterSynelio()
	{
		Application.ExternalEval("window.open('http://www.twitter.com/example_studio','_top')");
		AnalyticsButtonClicked("Twitter");
	}

	public void Credits()
	{
		Application.ExternalEval("window.open('http://www.googledrive.com/host/CREDITS_FOLDER_ID','_top')");
		AnalyticsButtonClicked("Credits");
	}

	/// <summary>
	/// Keeps the no-entry zone at lastBlockPosition minus 10 and at the car's height, e.g. x 26
	/// when the newest block is at 36.
	/// </summary>
	void NoEntryZoneUpdate()
	{
		Vector3 pos = new Vector3 (lastBlockPosition-maxBlocks+1,playerCar.transform.position.y,0);
		noEntryZone.transform.position = pos;
	}



	public GameObject noEntryZone;
	/// <summary>
	/// Places the single checkpoint at the newest block once enough handicap has built up. On flat
	/// ground it is raised 0.65 above the last block height; after a slope it uses that height as
	/// is. Example: from 0, 30 flat blocks add 30 * 0.9 = 27 and trigger the first one.
	/// </summary>
	void CheckCheckPoint()
	{
		if (checkpointTimer>=checkpointInterval) {

				checkpointTimer = 0;
				float yPos = lastPosY;
				if (halfUp || halfDown) {} else {
					yPos += 0.65f;
				}

				checkpoint.SetActive (true);
				checkpoint.transform.position = new Vector3 (lastBlockPosition, yPos, 0);
				checkpointInterval+= checkpointIntervalIncrease;
			}
	}

	/// <summary>
	/// Adds at most one block per call, at the next whole x, and only while that x is behind the
	/// car's x plus viewDistance. A random roll picks down, up or flat, and a flat block is a pit
	/// or a plain block with equal chance.
	/// </summary>
	void GenerateBlock () {
		int playerBlockPos = 0;
		if (playerCar)	playerBlockPos = (int)playerCar.transform.position.x + viewDistance; // how far player has generated the way
		
		float tempY = lastPosY;
		GameObject tempBlockType = block0; // block to generate

		if (lastBlockPosition<playerBlockPos) { // < -> allow vehicle to stop
			lastBlockPosition++;
			// GenerateBlock
			
			int rndChance = UnityEngine.Random.Range(0,3);
			// Slopes move the stored height in half steps. Example from y 0: an up block goes to 1
			// with halfUp set, and the next flat block drops 0.5, a net rise of 0.5. Down then
			// flat goes to 0.5 and then to -0.5.
			if (rndChance == 0) { //block down
				debugCountDown++;
				if (halfDown) {
					tempY-=downHandicap; 
				}else if (!halfUp) {
					tempY+=downHandicap; 
				}
				halfDown = true;
				halfUp = false;
				tempBlockType = blockDown;
				checkpointTimer+=downHandicap;
			} else if (rndChance == 2) { // block up
				debugCountUp++;
				if (halfUp) {
					tempY+=downHandicap;
				}
				else if (!halfDown) {
					tempY++;
				}
				halfUp = true;
				halfDown = false;
				tempBlockType = block225;
				checkpointTimer+=upHandicap;
			} else { // flat blocks
				debugCountForward++;
				if (halfUp) {
					tempY-=0.5f;
					halfUp = false;
				}if (halfDown) {
					tempY-=1;
					halfDown = false;}
				int pitOrNot = UnityEngine.Random.Range(0,2);
				if (pitOrNot == 0) tempBlockType = blockPit;
				checkpointTimer+=forwardHandicap;
			}
			lastPosY = tempY;

			// Each pool index advances in a ring, wrapping from 10 to 0, so the 12th block of a
			// type reuses and moves the first.
			GameObject blockToGenerate = null;
			if (tempBlockType == block0) { // find next block based on index
				blockToGenerate = block0s[block0Index];
				if (block0Index+1 == maxBlocks) block0Index = 0;
				else block0Index++;
			} else if (tempBlockType == block225) {
				blockToGenerate = block225s[block225Index];
				if (block225Index+1 == maxBlocks) block225Index = 0;
				else block225Index++;
			} else if (tempBlockType == blockPit) {
				blockToGenerate = blockPits[blockPitIndex];
				if (blockPitIndex+1 == maxBlocks) blockPitIndex = 0;
				else blockPitIndex++;
			} else if (tempBlockType == blockDown) {
				blockToGenerate = blockDowns[blockDownIndex];
				if (blockDownIndex+1 == maxBlocks) blockDownIndex = 0;
				else blockDownIndex++;
			}

			blockToGenerate.gameObject.SetActive(true);
			blockToGenerate.transform.position = new Vector3(lastBlockPosition, tempY, 0);

			// Every block gets a dirt piece 0.5 below it from its own pool, parented to the block
			// so it moves with it.
			GameObject blockDirtToGenerate = blockDirts[blockDirtIndex];
			blockDirtToGenerate.gameObject.SetActive(true);
			blockDirtToGenerate.transform.position = new Vector3(lastBlockPosition, tempY-0.5f, 0);
			blockDirtToGenerate.transform.parent = blockToGenerate.transform;
			if (blockDirtIndex+1 == maxBlocks) blockDirtIndex = 0;
			else blockDirtIndex++;

		}

		NoEntryZoneUpdate ();
	}
	
	
	
	/// <summary>
	/// Acts only while driving: adds cpTimeAddition seconds, hides the checkpoint until
	/// CheckCheckPoint places it again, and passes the position on to children.
	/// </summary>
	private void Checkpoint(Vector3 pos)
	{
		if (CurrentGameState == GameState.Drive) {
			TimeLeft += cpTimeAddition;
			audioCheckpoint.Play();
			checkpoint.SetActive(false);
			BroadcastMessage("OnCheckpoint",pos);
		}
	}
	
	/// <summary>
	/// Only asks children to reset the car while in Drive.
	/// </summary>
	public void ResetCar()
	{
		if (CurrentGameState == GameState.Drive) {
			BroadcastMessage("CarReset");
		}
	}
	
	/// <summary>
	/// Each reset costs one second of TimeLeft and counts toward ResetCount.
	/// </summary>
	private void PlayerReseted()
	{
		ResetCount++;
		TimeLeft--;
		audioReset.Play();
		BroadcastMessage("OnPlayerReset",playerCar.transform.position);
	}
	
	private void CarFlipped()
	{
		BroadcastMessage("OnCarFlip");
		
	}

	void OnApplicationQuit() {
		PlayerPrefs.Save();
		Synelio.Log("App quit");	
	}


	/// <summary>
	/// Ignored outside Drive and DriveWait. Pausing freezes time and silences the engine; resuming
	/// restarts the engine only in Drive, since DriveWait has not started it.
	/// </summary>
	public void PauseGame(bool startPause) { //This method gets messaged when the app resigns or pauses
		if (CurrentGameState != GameState.Drive && CurrentGameState != GameState.DriveWait) {
			return;
		}
		Synelio.Log("Pause game: "+startPause);
		BroadcastMessage("OnPauseGame",startPause);
		if (startPause) {
			Time.timeScale = 0;
			
			audioEngine.Stop();
		} else {
			Time.timeScale = 1;
			if (CurrentGameState == GameState.Drive) audioEngine.Play();
		}
	}


	/// <summary>
	/// Clears every saved preference, including audio, records and medals.
	/// </summary>
	public void DeletePlayerPrefs() {
		PlayerPrefs.DeleteAll();
	}

	public void SignoutPlay() {
	}
}
