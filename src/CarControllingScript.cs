/*
 * Runs one race scene. Awake turns on the car chosen in the selection scene, points the RCC camera
 * at it, applies the stored steering mode and shows the saved coin total, and Start then plays a
 * timed countdown before handing over to the race UI. The public coroutines each wait briefly,
 * re-enable a box collider and move direction-object tags between notWrongWay, wrongWayCollider,
 * rightWay, goingWrongWay and goingPerfect, while crossedCheckpoints records checkpoints crossed.
 * Update watches DriftTimeCalculations' lap reset flag and isLevelCompleted, which starts the
 * results coroutine that adds earned coins to the total in PlayerPrefs. Pause, settings, reward
 * and scene-loading buttons share Time.timeScale, AudioListener.volume and GameManager's static
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CarControllingScript : MonoBehaviour {
	/// <summary>
	/// Static handle assigned in Awake; the most recently awakened instance wins.
	/// </summary>
	public static CarControllingScript instance;
	public List< GameObject> myCars;
	public List< string> myTracksNames;
	public GameObject RCC_Camera;
	bool flag;
	public  List<GameObject> carDirectionObject;
	public bool colliderFlag;
	/// <summary>
	/// Holds checkpoints tagged wrongWayCollider by enableBoxCollider_2 or _3. enableBoxCollider_1
	/// removes one when the car comes back, goingWrongWay clears them all, and Start replaces the
	/// list with an empty one.
	/// </summary>
	public List<GameObject> crossedCheckpoints;
	public GameObject previousCrossedCheckPoint;
	public int iterations;
	public GameObject pauseDialog;
	public GameObject levelCompletedDialog;

	public GameObject LoadingDailog;
	public Image loadingBar;
	public bool isLevelCompleted;

	public GameObject freeCoinsBtn_pause;
	public GameObject freeCoinsBtn_levelComplete;
	public Text totalAchievedCoins;
	public Text totalAchievedCoins_Pause;

	[Header ("Start Dialog")]
	public GameObject gameStartingDialog;
	public Text thirdText;
	public Text secondText;
	public Text firstText;
	public Text goText;
	public AudioSource startingSound;
	public ParticleSystem particles_1;
	public ParticleSystem particles_2;
	public GameObject cameraObj;
	public GameObject mainCanvas;
	public GameObject RCC_Canvas;

	[Header ("On Lap Completed")]
	public Text trackName;
	public Text totalScores;
	public Text totalDriftCoins;
	public Text totaledgeCoins;
	public Text totalCoinsEarned;

	[Header ("On Lap Completed Buttons")]
	public GameObject freeCoinsBtn;
	public GameObject freeCoinsDialog;
	public GameObject rewardedVideoDialog;
	public GameObject settingsBtn;
	public AudioSource clickSound;
	public GameObject settingsDialog;
	public bool musicFlag;
	public bool steeringFlag;
	public bool skidMarksFlag;
	public Sprite carControlUsingSensor;
	public Sprite carControlUsingButtons;

	/// <summary>
	/// Stays null until Loading starts a load; LateUpdate drives the bar only once it is set.
	/// </summary>
	AsyncOperation asyncLevelLoad;
	void Awake()
	{
		// Restart and home can load this scene straight from the pause menu with time still at 0,
		// so it is reset here or the countdown's WaitForSeconds and the physics would never
		// advance.
		Time.timeScale = 1;
		instance = this;
		iterations = 0;
		isLevelCompleted = false;


		// Needs selectionSceneScript.instance to exist and selectedCarIndex to be within myCars;
		// otherwise this throws and the rest of Awake is skipped.
		myCars [selectionSceneScript.instance.selectedCarIndex].SetActive (true);


		this.RCC_Camera.GetComponent<RCC_Camera> ().playerCar = myCars [selectionSceneScript.instance.selectedCarIndex].transform;
		// Exactly one RCC steering input is switched on: the steering wheel when the stored flag
		// is true, the accelerometer otherwise.
		if(GameManager.isSteeringModeControlling)
		{
			RCC_Settings.Instance.useAccelerometerForSteering =false;
			RCC_Settings.Instance.useSteeringWheelForSteering =true;
		}
		else
		{
			RCC_Settings.Instance.useSteeringWheelForSteering =false;
			RCC_Settings.Instance.useAccelerometerForSteering =true;
		}


		// A missing key reads as 0, so a first run shows 0 coins.
		int totalCoins = PlayerPrefs.GetInt ("myGameCoins");
		totalAchievedCoins.text = totalCoins.ToString ();
		totalAchievedCoins_Pause.text = totalCoins.ToString ();
		 
		// Both free-coin buttons pulse to 1.02 scale and back over half a second, looping forever
		// in local space.
		iTween.ScaleTo(freeCoinsBtn_pause, iTween.Hash("x",1.02f,"y",1.02f,"time",0.5f,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"islocal", true));
		iTween.ScaleTo(freeCoinsBtn_levelComplete, iTween.Hash("x",1.02f,"y",1.02f,"time",0.5f,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"islocal", true));
	}
	/// <summary>
	/// Shows the loading dialog and starts the async load; this coroutine only waits, and
	/// LateUpdate shows the progress.
	/// </summary>
	IEnumerator Loading(string LevelName)
	{

		LoadingDailog.gameObject.SetActive (true);
		asyncLevelLoad =		SceneManager.LoadSceneAsync (LevelName);
		yield return asyncLevelLoad;
	}
	// LateUpdate runs while timeScale is 0, so the bar also moves on a load from the pause menu.
	void LateUpdate ()
	{
		if (asyncLevelLoad != null) 
		{
			loadingBar.GetComponent<Image> ().fillAmount = asyncLevelLoad.progress;
		}
	}
	public void pauseBtnFun()
	{
		// Sound stays muted while paused; resumeBtnFun restores it from GameManager.volumeFlag.
		AudioListener.volume = 0;
		pauseDialog.SetActive (true);
		// The raised sorting order draws the pause canvas above the others; resumeBtnFun puts it
		// back to 0.
		pauseDialog.GetComponent<Canvas> ().sortingOrder = 5;
	
		// The interstitial shows only while RemoveAds reads 0, which includes the key never having
		// been set.
		if(PlayerPrefs.GetInt ("RemoveAds")==0)
		{
			ConsoliAds.Instance.ShowInterstitial(2);
		}

		// The setting toggles start from the stored choices.
		musicFlag = GameManager.volumeFlag;
		steeringFlag = GameManager.isSteeringModeControlling;
		skidMarksFlag = GameManager.isSkidmarksActive;
		// Freezing time last stops physics and scaled-time waits until resume or until the next
		// scene's Awake sets it back to 1.
		Time.timeScale=0;
	}
	/// <summary>
	/// obj is the dialog to close. Volume follows the music setting, which musicSoundsToggle may
	/// have changed while paused.
	/// </summary>
	public void resumeBtnFun(GameObject obj)
	{
		if (GameManager.volumeFlag)
		{
			AudioListener.volume =1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		Time.timeScale=1;
		obj.SetActive (false);
		pauseDialog.GetComponent<Canvas> ().sortingOrder = 0;
	}
	/// <summary>
	/// Copies the music setting into isSoundActive, then reloads the current track by name, picking
	/// it from myTracksNames with the selection scene's selectedTrackIndex.
	/// </summary>
	public void restartBtn()
	{
		if (GameManager.volumeFlag) 
		{
			GameManager.isSoundActive = true;
		}
		else 
		{
			GameManager.isSoundActive = false;
		}
		StartCoroutine (Loading(myTracksNames[selectionSceneScript.instance.selectedTrackIndex]));
	}
	public void homeBtnFun()
	{
		StartCoroutine (Loading("selectionScene"));
	}
	// Use this for initialization
	void Start () 
	{
		crossedCheckpoints = new List<GameObject> ();
		flag = true;
		colliderFlag = true;
		StartCoroutine (gameStartingDialogFun ());
	}
	/// <summary>
	/// Each number shrinks to zero over 0.9 s and is swapped for the next after a 1 s step; with
	/// the 0.2 s lead-in and the 1.2 s hold on GO, the sequence takes about 4.4 s of scaled time.
	/// </summary>
	IEnumerator gameStartingDialogFun()
	{
		yield return new WaitForSeconds (0.2f);
		startingSound.Play ();
		particles_1.Play ();
		iTween.ScaleTo(thirdText.gameObject, iTween.Hash("x",0f,"y",0f,"time",0.9f,"easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds (1f);
		particles_1.Play ();
		thirdText.gameObject.SetActive (false);
		secondText.gameObject.SetActive (true);
		iTween.ScaleTo(secondText.gameObject, iTween.Hash("x",0f,"y",0f,"time",0.9f,"easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds (1f);
		particles_1.Play ();
		secondText.gameObject.SetActive (false);
		firstText.gameObject.SetActive (true);
		iTween.ScaleTo(firstText.gameObject, iTween.Hash("x",0f,"y",0f,"time",0.9f,"easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds (1f);
		firstText.gameObject.SetActive (false);
		goText.gameObject.SetActive (true);
		particles_2.Play ();
		iTween.ScaleTo(goText.gameObject, iTween.Hash("x",0f,"y",0f,"time",0.9f,"easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds (1.2f);

		// After GO the countdown camera goes off and the race canvases take over; the RCC canvas
		// switches to overlay so it draws straight onto the screen.
		cameraObj.SetActive (false);
		mainCanvas.SetActive (true);
		RCC_Canvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceOverlay;
		gameStartingDialog.SetActive (false);
	}


	// Update is called once per frame
	void Update ()
	{

		// When a new lap is flagged, the checkpoint count is zeroed and every direction object
		// goes back to notWrongWay; clearing the flag makes this run once per lap.
		if (DriftTimeCalculations.instance.lapResetFlag)
		{
			DriftTimeCalculations.instance.totalCrossedCheckPoints = 0;
			foreach(GameObject directionObj in carDirectionObject)
			{
				directionObj.tag="notWrongWay";
			}
			DriftTimeCalculations.instance.lapResetFlag = false;
		}

		// levelCompletedDialog_Fun clears this flag before its first yield, so only one results
		// coroutine starts.
		if (isLevelCompleted) 
		{
			StartCoroutine (levelCompletedDialog_Fun());
		}
		// Spins the first child of each free-coin button at 72 degrees per second (360 × 0.2); it
		// uses scaled time, so it stops while paused.
		freeCoinsBtn_pause.transform.GetChild (0).transform.Rotate(0,0, 360 * Time.deltaTime *0.2f);
		freeCoinsBtn_levelComplete.transform.GetChild (0).transform.Rotate(0,0, 360 * Time.deltaTime *0.2f);
	}
	/// <summary>
	/// The tiny wait yields at least one frame before the collider is re-enabled. A checkpoint
	/// tagged wrongWayCollider becomes rightWay and leaves crossedCheckpoints, and every other
	/// direction object not already rightWay becomes wrongWayCollider.
	/// </summary>
	public IEnumerator  enableBoxCollider_1(GameObject obj)
	{
		yield return new WaitForSeconds (0.0001f);
		obj.GetComponent<BoxCollider> ().enabled = true;

		if (obj.tag == "wrongWayCollider") {                               //when returns from wrong way 
			Debug.Log ("rightWay");
			obj.tag = "rightWay";
			if (crossedCheckpoints.Count != 0)
			{
				crossedCheckpoints.Remove (obj);
			}
			foreach (GameObject directionObj in carDirectionObject) {
				if (directionObj.tag != "rightWay") 
				{
					directionObj.tag = "wrongWayCollider";
				}
			}
		}     
	}
	/// <summary>
	/// Marks a checkpoint crossed in the normal direction: a notWrongWay tag becomes
	/// wrongWayCollider and the checkpoint is recorded. Any other tag is left as is.
	/// </summary>
	public IEnumerator  enableBoxCollider_2(GameObject obj)
	{
		yield return new WaitForSeconds (0.0001f);
		obj.GetComponent<BoxCollider> ().enabled = true;
		if (obj.tag=="notWrongWay")
		{
			Debug.Log ("wrongWayCollider");
			obj.tag = "wrongWayCollider";
			crossedCheckpoints.Add(obj);
		}
	}

	/// <summary>
	/// A rightWay checkpoint is recorded, then all direction objects go to notWrongWay and every
	/// recorded checkpoint, this one included, is re-tagged wrongWayCollider. The order matters
	/// because the second loop overrides the first for objects that appear in both lists.
	/// </summary>
	public IEnumerator  enableBoxCollider_3(GameObject obj)
	{
		yield return new WaitForSeconds (0.0001f);
		obj.GetComponent<BoxCollider> ().enabled = true;
		if (obj.tag=="rightWay")
		{
			Debug.Log ("wrongWayCollider");
			obj.tag = "wrongWayCollider";
			crossedCheckpoints.Add(obj);


			foreach(GameObject directionObj in carDirectionObject)
			{
				directionObj.tag="notWrongWay";
			}

			foreach(GameObject checkPointObj in crossedCheckpoints)
			{
				checkPointObj.tag="wrongWayCollider";
			}

		}
	}

	/// <summary>
	/// Drops the whole crossed-checkpoint history and tags every direction object goingWrongWay,
	/// after re-enabling col's collider.
	/// </summary>
	public IEnumerator goingWrongWay(GameObject col)                               //change car tag to goingWrongWay
	{
		yield return new WaitForSeconds (0.0001f);
		col.gameObject.GetComponent<BoxCollider> ().enabled = true;
		crossedCheckpoints.Clear ();
		foreach(GameObject directionObj in carDirectionObject)
		{
			directionObj.tag="goingWrongWay";
		}
	}
	/// <summary>
	/// Unlike the others, this re-enables no collider; it only retags every direction object
	/// goingPerfect.
	/// </summary>
	public IEnumerator goingPerfect()                                                              //change car tag to goingPerfect
	{
		yield return new WaitForSeconds (0.0001f);
		foreach(GameObject directionObj in carDirectionObject)
		{
			directionObj.tag="goingPerfect";
		}
	}
	public IEnumerator goingCorrect(GameObject col)                                                              //change car tag to notWrongWay
	{
		yield return new WaitForSeconds (0.0001f);
		col.gameObject.GetComponent<BoxCollider> ().enabled = true;  
		foreach(GameObject directionObj in carDirectionObject)
		{
			directionObj.tag="notWrongWay";
		}
	}
	/// <summary>
	/// Swaps one object from goingWrongWay to goingPerfect; any other tag stays unchanged.
	/// changeToGoingWrong does the reverse.
	/// </summary>
	public IEnumerator changeToGoingPerfect(GameObject obj)                                        //change to going perfect
	{
		yield return new WaitForSeconds (0.0001f);
		obj.GetComponent<BoxCollider> ().enabled = true;
		if (obj.tag== "goingWrongWay")
		{
			Debug.Log ("goingPerfect");
			obj.tag = "goingPerfect";
		}
	}
	public IEnumerator  changeToGoingWrong(GameObject obj)                             //chnage to going wrong way
	{
		yield return new WaitForSeconds (0.0001f);
		obj.GetComponent<BoxCollider> ().enabled = true;
		if (obj.tag== "goingPerfect")
		{
			Debug.Log ("goingWrongWay");
			obj.tag = "goingWrongWay";
		}
	}

	IEnumerator levelCompletedDialog_Fun()
	{
		// Colliders are disabled first so no tag changes happen while results are shown.
		foreach (GameObject directionObj in carDirectionObject) 
		{
			directionObj.GetComponent<BoxCollider> ().enabled = false;
		}
		
		trackName.text = selectionSceneScript.instance.trackNames[selectionSceneScript.instance.index_Track];
		totalScores.text = DriftTimeCalculations.instance.totalAchievedDriftPoints.text;
		totaledgeCoins.text = DriftTimeCalculations.instance.totalAchievedEdgePoints.text;
		// Integer Range excludes the maximum, so drift coins are 200 to 299.
		int driftCoins = UnityEngine.Random.Range (200,300);
		totalDriftCoins.text = driftCoins.ToString ();
		// Totals are parsed back from label text, and a non-integer label throws and stops the
		// coroutine before anything is saved. Example: edge 150 and drift 250 earn 400, so a shown
		// total of 1000 becomes 1400 and is saved.
		totalCoinsEarned.text = (int.Parse (totaledgeCoins.text) + int.Parse (totalDriftCoins.text)).ToString ();
		// The base is the label, not PlayerPrefs; RewardedVideoCallBack updates both, so a reward
		// is included.
		int gameTotalCoins = int.Parse (totalAchievedCoins.text);
		gameTotalCoins += int.Parse (totalCoinsEarned.text);
		PlayerPrefs.SetInt("myGameCoins",gameTotalCoins);
		totalAchievedCoins.text = gameTotalCoins.ToString ();
		totalAchievedCoins_Pause.text =gameTotalCoins.ToString ();
		isLevelCompleted = false;
		 
		this.RCC_Camera.GetComponent<RCC_Camera> ().TPSDistance = 6f;
		yield return new WaitForSeconds (1f);
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete,selectionSceneScript.instance.trackNames[selectionSceneScript.instance.index_Track] + " Track Completed!");
		
		if(PlayerPrefs.GetInt ("RemoveAds")==0)
		{
			ConsoliAds.Instance.ShowInterstitial(3);
		}
		levelCompletedDialog.SetActive(true);
		// Locks every position and rotation axis of the car picked by index_Car, so it stops
		// behind the dialog.
		myCars[selectionSceneScript.instance.index_Car].GetComponent<Rigidbody>().constraints =RigidbodyConstraints.FreezePositionZ |RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
	}

	public void freeCoinsDialogFun()
	{
		clickSound.Play ();
		settingsBtn.GetComponent<Button> ().enabled = false;
		freeCoinsDialog.SetActive (true);
	}
	public void freeCoinsBackBtn()
	{
		clickSound.Play ();
		settingsBtn.GetComponent<Button> ().enabled = true;
		freeCoinsBtn.GetComponent<Button> ().enabled = true;
		freeCoinsDialog.SetActive (false);
	}
	public void getFreeCoins()
	{
		clickSound.Play ();
		rewardedVideoDialog.SetActive (true);
	}

	/// <summary>
	/// The handler is removed before it is added, so repeated presses keep a single subscription.
	/// Nothing happens when no video is available.
	/// </summary>
	public void RewardedVideoYes()
	{
		clickSound.Play ();
		if (ConsoliAds.Instance.IsRewardedVideoAvailable(5))
		{
			ConsoliAds.Instance.ShowRewardedVideo(5);
			ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBack;
			ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBack;
		}
		else
		{
		}
	}
	void RewardedVideoCallBack()
	{
		// Unsubscribing first grants the reward once per completed video. The 5000 is added to the
		// stored total, and the labels are then synced to it.
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBack;
		int totalCoins = PlayerPrefs.GetInt ("myGameCoins") + 5000;
		totalAchievedCoins.text = totalCoins.ToString ();
		totalAchievedCoins_Pause.text = totalCoins.ToString ();
		PlayerPrefs.SetInt ("myGameCoins", totalCoins);
	}
	/// <summary>
	/// Changes only the GameManager flag and the icon. Awake applies the RCC steering settings from
	/// that flag, so the new mode takes effect when a scene next loads.
	/// </summary>
	public void carSteeringSettings(Button btn)
	{
		clickSound.Play ();
		if (steeringFlag)
		{
			btn.GetComponent<Image> ().sprite = carControlUsingSensor;
			steeringFlag = false;
			GameManager.isSteeringModeControlling =false;
		}
		else 
		{
			btn.GetComponent<Image> ().sprite = carControlUsingButtons;
			steeringFlag = true;
			GameManager.isSteeringModeControlling =true;
		}
	}
	/// <summary>
	/// Slides the knob to local x -28 (off) or 39 (on) and changes volume and
	/// GameManager.volumeFlag together, starting from the value pauseBtnFun copied.
	/// </summary>
	public void musicSoundsToggle(GameObject obj)
	{
		clickSound.Play ();
		if(musicFlag)
		{
			iTween.MoveTo (obj, iTween.Hash ("x", -28f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			musicFlag = false;
		    AudioListener.volume =0f;
			GameManager.volumeFlag = false;
		}
		else 
		{
			iTween.MoveTo (obj, iTween.Hash ("x", 39f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			musicFlag = true;
			AudioListener.volume =1;
			GameManager.volumeFlag = true;
		}
	}
	/// <summary>
	/// This flag lives on selectionSceneScript, not here; its knob moves to x 80 (off) or 150.8
	/// (on).
	/// </summary>
	public void effectSoundsToggle(GameObject obj)
	{
		clickSound.Play ();
		if (selectionSceneScript.instance.effectsFlag)
		{
			iTween.MoveTo (obj, iTween.Hash ("x", 80f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			selectionSceneScript.instance.effectsFlag = false;
		}
		else 
		{

			iTween.MoveTo (obj, iTween.Hash ("x", 150.8f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			selectionSceneScript.instance.effectsFlag = true;
		}
	}
	/// <summary>
	/// skidMarksFlag is seeded from GameManager in pauseBtnFun; the knob moves to x -52 (off) or 35
	/// (on).
	/// </summary>
	public void skidmarksToggle(GameObject obj)
	{
		clickSound.Play ();
		if(skidMarksFlag)
		{
			iTween.MoveTo (obj, iTween.Hash ("x", -52f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			skidMarksFlag = false;
			GameManager.isSkidmarksActive = false;
		}
		else 
		{
			iTween.MoveTo (obj, iTween.Hash ("x", 35f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));  
			skidMarksFlag = true;
			GameManager.isSkidmarksActive = true;
		}
	}
	/// <summary>
	/// Re-enables both buttons that settingBtn and freeCoinsDialogFun disable while a dialog is
	/// open.
	/// </summary>
	public void settingSaveBtn()
	{
		clickSound.Play ();
		settingsDialog.SetActive (false);
		settingsBtn.GetComponent <Button>().enabled = true;
		freeCoinsBtn.GetComponent<Button> ().enabled = true;

	}

	public void settingBtn()
	{
		clickSound.Play ();
		freeCoinsBtn.GetComponent<Button> ().enabled = false;
		settingsDialog.SetActive (true);
	}

	public void rateUsFun()
	{
		clickSound.Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.driftcar");
	}

	/// <summary>
	/// Closes whichever dialog is passed in and sets escapeFlag on selectionSceneScript.
	/// </summary>
	public void noBtnDialogs(GameObject obj)
	{
		clickSound.Play ();
		selectionSceneScript.instance.escapeFlag = true;
		obj.SetActive (false);
	}
	public void moreGames()
	{
		clickSound.Play ();
		Application.OpenURL ("https://play.google.com/store/search?q=example%20studio&hl=en");
	}
}
