/*
 * Runs the main-menu scene: a car carousel, then a track carousel, then async loading of the
 * chosen race scene. Car and track browsing share one pattern: slide the current model out, change
 * `index_Car` or `index_Track`, slide the next one in, then after 0.3 s a coroutine picks Buy or
 * Next from the `UnlockedCar_N` or `UnlockedTrack_N` PlayerPrefs flag. Coins live in the
 * `myGameCoins` PlayerPrefs key and are mirrored in `totalAchievedCoins.text`, which purchases
 * parse. Settings toggles keep local flags in step with static `GameManager` fields, and `Awake`
 * rebuilds the toggle visuals from those fields. Touch swipes and a per-frame spin turn the shown
 * car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
public class selectionSceneScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other code (and RewardedVideoCallBack) can reach
    /// this menu while the scene is alive.
    /// </summary>
    public static selectionSceneScript instance;
    /// <summary>
    /// Indexed by index_Car, as are carCoins, carMaterials and the four stat lists, so all of them
    /// need at least as many entries as there are cars.
    /// </summary>
    public List<GameObject> myCars;
    public List<GameObject> myTracks;
    public List<Material> skyBoxes;
    public GameObject nextBtn;
    public GameObject backBtn;
    public GameObject customizeBtn;
    public GameObject cancelBtn;
    public GameObject colorSelection;
    public GameObject rimsSelection;
    
    /// <summary>
    /// Indexed by colorNumber - 1 in changeCarColor, so button number 1 maps to entry 0.
    /// </summary>
    public List<Color32> carColors;
    public List<Material> carMaterials;


    public GameObject coinsDialog;
    public Text carCoinsText;
    public GameObject buyBtn;
    public GameObject next;
    /// <summary>
    /// Price of each car in coins, compared against the parsed coin display in yesBtn_Cars and
    /// shown by showCoinsDialog.
    /// </summary>
    public List<int> carCoins;
    /// <summary>
    /// Price of each track, indexed by index_Track, as used by showCoinsDialog_Tracks and
    /// yesBtn_Tracks.
    /// </summary>
    public List<int> trackCoins;
    public GameObject carSpecificationDialog;

    /// <summary>
    /// Each value is written straight into an Image fillAmount, so entries are meant to lie between
    /// 0 and 1.
    /// </summary>
    public List<float> topSpeedList;
    public List<float> accelerationList;
    public List<float> driftList;
    public List<float> controlList;
    public Image topSpeed;
    public Image acceleration;
    public Image drift;
    public Image control;

    public Text selectionText;


    public GameObject next_Tracks;
    public GameObject nextBtn_Tracks;
    public GameObject backBtn_Tracks;
    public GameObject buyBtn_Tracks;

    /// <summary>
    /// Start and current touch points; checkSwipe measures their difference and then moves fingerUp
    /// up to fingerDown after each detected swipe.
    /// </summary>
    Vector2 fingerDown;
    Vector2 fingerUp;
    /// <summary>
    /// When true, only a finished touch is checked, so the car turns once per swipe instead of on
    /// every move.
    /// </summary>
    public bool detectSwipeOnlyAfterRelease = false;
    /// <summary>
    /// Minimum movement in screen pixels along the dominant axis before a touch counts as a swipe.
    /// </summary>
    public float SWIPE_THRESHOLD = 20f;
    /// <summary>
    /// True while a swipe is rotating the car, which pauses the automatic spin in Update until the
    /// finger lifts.
    /// </summary>
    bool swipeFlag;
    public GameObject CarSelectionCanvas;
    public GameObject LevelSelectionCanvas;
    /// <summary>
    /// Position of the car and track carousels; the next/back handlers keep each in 0..Count-1 by
    /// disabling the matching arrow at either end.
    /// </summary>
    public int index_Car, index_Track;
    public GameObject settingsDialog;
    public GameObject freeCoinsDialog;

    public GameObject settingsBtn;
    public GameObject freeCoinsBtn;
    /// <summary>
    /// Mirrors GameManager.isSteeringModeControlling: true shows the buttons sprite, false the
    /// sensor sprite.
    /// </summary>
    public bool steeringFlag;
    public Sprite carControlUsingSensor, carControlUsingButtons;

    public bool musicFlag;
    public bool effectsFlag;
    public bool skidMarksFlag;
    public GameObject trackCoinsDialog;
    public Text trackCoinsText;
    public GameObject carBuyConfimationDialog;
    public GameObject trackBuyConfimationDialog;
    public GameObject excusedDialog;
    public GameObject unlockAllLevelsBtn;
    public GameObject rewardedVideoDialog;
    public Text totalAchievedCoins;
    public List<string> trackNames;
    /// <summary>
    /// Copied from index_Track only when a race is started, so browsing tracks does not change it.
    /// </summary>
    public int selectedTrackIndex;
    public int selectedCarIndex;
    public GameObject LoadingDailog;
    public Image loadingBar;
    public AudioSource mainMenuSound, trackSeelctionSound, clickSound;
    /// <summary>
    /// Guards the exit dialog so holding Escape opens it only once; noBtnDialogs sets it back to
    /// true.
    /// </summary>
    public bool escapeFlag;
    public GameObject exitDialog;
    public GameObject rewardedVideoNotAvailbaleDialog;
    public GameObject musicToggleBtn,controllerBtn, skidMarkController;
    /// <summary>
    /// Null until Loading starts a load; FixedUpdate uses that null check to know whether to drive
    /// the loading bar.
    /// </summary>
    AsyncOperation asyncLevelLoad;
    /// <summary>
    /// Shows the loading dialog and starts the scene load; the handle is stored so FixedUpdate can
    /// poll its progress while the coroutine waits on it.
    /// </summary>
    IEnumerator Loading(string LevelName)
    {
        LoadingDailog.gameObject.SetActive(true);
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }
    /// <summary>
    /// Copies load progress into the bar's fillAmount, which Unity reports from 0 to 1, on each
    /// physics step once a load exists.
    /// </summary>
    private void FixedUpdate()
    {
        if(asyncLevelLoad !=null)
        {
            loadingBar.GetComponent<UnityEngine.UI.Image>().fillAmount = asyncLevelLoad.progress;
        }
    }
    /// <summary>
    /// Starts the race on the browsed track; the interstitial is skipped once the RemoveAds pref is
    /// nonzero, and GetInt returns 0 when the key was never set.
    /// </summary>
    public void nextBtn_TRACKS()
    {
        clickSound.Play();
        selectedTrackIndex = index_Track;
        if(PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        // Indices 0 to 5 each map to one scene name; any other index starts no load, so a seventh
        // track needs a new case here.
        if(selectedTrackIndex == 0)
        {
            StartCoroutine(Loading("Track_1"));
        }
        if (selectedTrackIndex == 1)
        {
            StartCoroutine(Loading("Track_2 (Desert)"));
        }
        if (selectedTrackIndex == 2)
        {
            StartCoroutine(Loading("Track_3 (Downtown)"));
        }
        if (selectedTrackIndex == 3)
        {
            StartCoroutine(Loading("Track_4 (Industrial Track)"));
        }
        if (selectedTrackIndex == 4)
        {
            StartCoroutine(Loading("Track_5 (Asphalt)"));
        }
        if (selectedTrackIndex == 5)
        {
            StartCoroutine(Loading("Track_6 (Roller)"));
        }
    }
    /// <summary>
    /// Reloads this menu scene through the same loading dialog and bar.
    /// </summary>
    public void homeBtnFun()
    {
        clickSound.Play();
        StartCoroutine(Loading("selectionScene"));
    }
    /// <summary>
    /// Resets both carousels to the first entry and rebuilds the settings toggles from the static
    /// GameManager flags, which carry across scene loads.
    /// </summary>
    private void Awake()
    {
        Time.timeScale = 1;
        instance = this;
        index_Car = 0;
        index_Track = 0;
        escapeFlag = true;
        steeringFlag = true;
        musicFlag = true;
        effectsFlag = true;
        skidMarksFlag = true;
        // Fills the stat bars for car 0, so every stat list needs at least one entry before the
        // scene starts.
        this.topSpeed.GetComponent<Image>().fillAmount = this.topSpeedList[this.index_Car];
        this.acceleration.GetComponent<Image>().fillAmount = this.accelerationList[this.index_Car];
        this.drift.GetComponent<Image>().fillAmount = this.driftList[this.index_Car];
        this.control.GetComponent<Image>().fillAmount = this.controlList[this.index_Car];
        // Makes the free-coins button pulse between its scale and 1.02 forever.
        iTween.ScaleTo(freeCoinsBtn, iTween.Hash("x", 1.02f, "y", 1.02f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
        if(GameManager.volumeFlag)
        {
            AudioListener.volume = 1;
            // A speed of 10000 makes the knob jump almost at once to the on position at x 41,
            // which matches where musicSoundsToggle puts it.
            iTween.MoveTo(musicToggleBtn, iTween.Hash("x",41f,
                "speed", 10000f,"easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.musicFlag = true;
        }
        else
        {
            AudioListener.volume = 0;
            iTween.MoveTo(musicToggleBtn, iTween.Hash("x", -41f,
                "speed", 10000f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.musicFlag = false;
        }
        // The sprite shows the current mode: sensor when steering mode is off, buttons when it is
        // on.
        if(!GameManager.isSteeringModeControlling)
        {
            this.controllerBtn.GetComponent<Image>().sprite = this.carControlUsingSensor;
            this.steeringFlag = false;
        }
        else
        {
            this.controllerBtn.GetComponent<Image>().sprite = this.carControlUsingButtons;
            this.steeringFlag = true;
        }
        if (!GameManager.isSkidmarksActive)
        {
            // Knob positions -52 (off) and 35 (on) match skidmarksToggle, so the toggle looks the
            // same after a scene reload.
            iTween.MoveTo(skidMarkController, iTween.Hash("x", -52f,
                "speed", 10000f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.skidMarksFlag = false;
        }
        else
        {
            iTween.MoveTo(skidMarkController, iTween.Hash("x", 35f,
                "speed", 10000f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.skidMarksFlag =  true;
        }
        // The coin display is taken from PlayerPrefs here; purchases later parse this text rather
        // than reading the pref again.
        int totalCoins = PlayerPrefs.GetInt("myGameCoins");
        instance.totalAchievedCoins.text = totalCoins.ToString();
    }
    void Start()
    {
        // Starts with auto-spin enabled, and sends an analytics progression start for the main
        // menu.
        swipeFlag = false;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,
            "Main Menu");
            
    }

    private void OnMouseDrag()
    {
        // Converts horizontal mouse movement, scaled by 20, into radians and only logs it.
        float rotX = Input.GetAxis("Mouse X") * 20 * Mathf.Deg2Rad;
        Debug.Log(rotX);
        Debug.Log("Hello");
    }
    // Update is called once per frame
    void Update()
    {
        // Auto-spin turns every car model at 360 × 0.1 = 36 degrees per second, and it pauses
        // while a swipe is turning the car.
        if (!swipeFlag)
        {
            foreach (GameObject obj in this.myCars)
            {
                obj.transform.Rotate(0, 360 * Time.deltaTime * 0.1f, 0);
            }
        }
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Both points start equal, so the first Moved event measures movement from where
                // the finger landed.
                fingerUp = touch.position;
                fingerDown = touch.position;
            }

            //Detects Swipe while finger is still moving
            if (touch.phase == TouchPhase.Moved)
            {
                if (!detectSwipeOnlyAfterRelease)
                {
                    fingerDown = touch.position;
                    checkSwipe();
                }
            }

            //Detects swipe after finger is released
            if (touch.phase == TouchPhase.Ended)
            {
                // Checks the last leg of movement, then clears swipeFlag so auto-spin resumes
                // after the finger lifts.
                fingerDown = touch.position;
                checkSwipe();
                swipeFlag = false;
            }
        }


        // Spins the first child of the free-coins button at 72 degrees per second.
        freeCoinsBtn.transform.GetChild(0).transform.Rotate(0, 0, 360 * Time.deltaTime * 0.2f);

        // GetKey stays true every frame while the key is held, so escapeFlag stops the dialog from
        // being reopened until it is dismissed.
        if(Input.GetKey(KeyCode.Escape) && escapeFlag)
        {
            this.escapeFlag = false;
            this.exitDialog.SetActive(true);
        }
        
    }
    /// <summary>
    /// Quits the player build; Application.Quit does nothing in the editor.
    /// </summary>
    public void exitApplication()
    {
        Application.Quit();
    }

    //////////////////////////////////SWIPE CODE/////////////////////////////////
   
    void checkSwipe()
    {
       
        //Check if Vertical swipe
        if (verticalMove() > SWIPE_THRESHOLD && verticalMove() > horizontalValMove())
        {
            // Sign of the vertical difference picks the direction; a zero difference cannot reach
            // here because the threshold was passed.
            if (fingerDown.y - fingerUp.y > 0)//up swipe
            {
                OnSwipeUp();
            }
            else if (fingerDown.y - fingerUp.y < 0)//Down swipe
            {
                OnSwipeDown();
            }
            // Moving the start point forward makes each later check measure only new movement, so
            // a long drag triggers several small rotations.
            fingerUp = fingerDown;
        }

        //Check if Horizontal swipe
        else if (horizontalValMove() > SWIPE_THRESHOLD && horizontalValMove() > verticalMove())
        {
            // Example: fingerUp (100,200) and fingerDown (150,210) give 50 horizontal and 10
            // vertical movement, so with threshold 20 this is a right swipe.
            if (fingerDown.x - fingerUp.x > 0)//Right swipe
            {
                OnSwipeRight();
            }
            else if (fingerDown.x - fingerUp.x < 0)//Left swipe
            {
                OnSwipeLeft();
            }
            // As in the vertical branch, later moves are measured from this point.
            fingerUp = fingerDown;
        }

        //No Movement at-all
        else
        {
        }
    }

    /// <summary>
    /// Absolute vertical distance between the two touch points, used both against the threshold and
    /// against horizontal movement.
    /// </summary>
    float verticalMove()
    {
        return Mathf.Abs(fingerDown.y - fingerUp.y);
    }

    /// <summary>
    /// Absolute horizontal distance between the two touch points.
    /// </summary>
    float horizontalValMove()
    {
        return Mathf.Abs(fingerDown.x - fingerUp.x);
    }

    //////////////////////////////////////////////////////////////////////////////

    void OnSwipeUp()
    {
        Debug.Log("Swipe UP");
    }

    void OnSwipeDown()
    {
        Debug.Log("Swipe Down");
    }

    void OnSwipeLeft()
    {
        // Setting swipeFlag stops auto-spin so it does not fight the manual turn.
        this.swipeFlag = true;
        Debug.Log("Swipe Left");
        // Turns only the shown car by 360 × deltaTime degrees, one frame's worth at one turn per
        // second, for each detected swipe step.
        myCars[index_Car].transform.Rotate(0, 360 * Time.deltaTime, 0);
    }

    void OnSwipeRight()
    {
        this.swipeFlag = true;
        Debug.Log("Swipe Right");
        // The opposite sign of OnSwipeLeft turns the shown car the other way.
        myCars[index_Car].transform.Rotate(0, -360 * Time.deltaTime, 0);
    }


    /// <summary>
    /// Shows the next car; it relies on the arrow being disabled at the last car, since index_Car +
    /// 1 must stay within myCars.
    /// </summary>
    public void nextBtnFun()
    {
        clickSound.Play();
        // Buy and Next stay locked while the cars slide, until showCoinsDialog picks the right one
        // for the new car.
        buyBtn.GetComponent<Button>().enabled = false;
        next.GetComponent<Button>().enabled = false;
        // The current car slides to x -11 and the new one to 0.4 over 0.5 s, both in local space.
        iTween.MoveTo(myCars[index_Car], iTween.Hash("x",-11f,
            "time",0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        index_Car = index_Car + 1;
        iTween.MoveTo(myCars[index_Car], iTween.Hash("x", 0.4f,
            "time",.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        // At the last car the next arrow is disabled and faded to half alpha; the back arrow is
        // always re-enabled because a move forward leaves at least one car behind.
        if(index_Car == myCars.Count-1)
        {
            nextBtn.GetComponent<Button>().enabled = false;
            nextBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            backBtn.GetComponent<Button>().enabled = true;
            backBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1f);

        }
        else
        {
            backBtn.GetComponent<Button>().enabled = true;
            backBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        }
        StartCoroutine(showCoinsDialog());
    }

    /// <summary>
    /// Mirror of nextBtnFun: slides the current car out to +11 and brings the previous one in,
    /// relying on the back arrow being disabled at index 0.
    /// </summary>
    public void backBtnFun()
    {
        clickSound.Play();
        buyBtn.GetComponent<Button>().enabled = false;
        next.GetComponent<Button>().enabled = false;
        Debug.Log("Clicked");
        iTween.MoveTo(myCars[index_Car], iTween.Hash("x", 11f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        index_Car = index_Car - 1;
        iTween.MoveTo(myCars[index_Car], iTween.Hash("x", 0.4f,
            "time", .5f, "easetype", iTween.EaseType.linear, "islocal", true));
        if(index_Car == 0)
        {
            nextBtn.GetComponent<Button>().enabled = true;
            nextBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            backBtn.GetComponent<Button>().enabled = false;
            backBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            nextBtn.GetComponent<Button>().enabled = true;
            nextBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        StartCoroutine(showCoinsDialog());
    }

    /// <summary>
    /// Waits 0.3 s into the 0.5 s slide and then reads index_Car, which the caller has already
    /// changed, to show either the price with Buy or the Next button.
    /// </summary>
    IEnumerator showCoinsDialog()
    {
        yield return new WaitForSeconds(.3f);
        
        // GetInt returns 0 for a car never unlocked, so every car starts locked unless its flag is
        // set to 1 by a purchase or elsewhere.
        if (PlayerPrefs.GetInt("UnlockedCar_" + index_Car) == 0)
        {
            coinsDialog.SetActive(true);
            iTween.ScaleTo(next, iTween.Hash("x", 0, "y", 0,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(buyBtn, iTween.Hash("x", 1, "y", 1,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            buyBtn.GetComponent<Button>().enabled = true;
            next.GetComponent<Button>().enabled = false;
        }
        else
        {
            coinsDialog.SetActive(false);
            iTween.ScaleTo(buyBtn, iTween.Hash("x", 0, "y", 0,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(next, iTween.Hash("x", 1, "y", 1,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            buyBtn.GetComponent<Button>().enabled = false;
            next.GetComponent<Button>().enabled = true;
        }
        // Price and stat bars are refreshed in both branches, so an unlocked car still shows its
        // price text.
        carCoinsText.text = this.carCoins[index_Car].ToString();
        this.topSpeed.GetComponent<Image>().fillAmount = this.topSpeedList[this.index_Car];
        this.acceleration.GetComponent<Image>().fillAmount = this.accelerationList[this.index_Car];
        this.drift.GetComponent<Image>().fillAmount = this.driftList[this.index_Car];
        this.control.GetComponent<Image>().fillAmount = this.controlList[this.index_Car];
    }

    /// <summary>
    /// Shrinks the spec dialog and unlock-all button, moves the browse and buy controls off screen
    /// and slides the color and rim pickers in; cancelBtnFun moves everything back.
    /// </summary>
    public void customizeBtnFun()
    {
        clickSound.Play();
        iTween.ScaleTo(carSpecificationDialog, iTween.Hash("x", 0, "y", 0,
        "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));

        iTween.ScaleTo(unlockAllLevelsBtn, iTween.Hash("x", 0, "y", 0,
        "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));

        iTween.MoveTo(customizeBtn, iTween.Hash("x", -1743f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(buyBtn, iTween.Hash("x", 1743f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(next, iTween.Hash("x", 1743f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(cancelBtn, iTween.Hash("y", -645f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(nextBtn, iTween.Hash("x", 1800f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(backBtn, iTween.Hash("x", -1800f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(colorSelection, iTween.Hash("x", -1952f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(rimsSelection, iTween.Hash("x", 1952f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        
    }

    /// <summary>
    /// Returns each control to its browsing position, then regrows the spec panel after a short
    /// delay.
    /// </summary>
    public void cancelBtnFun()
    {
        clickSound.Play();
        iTween.MoveTo(customizeBtn, iTween.Hash("x", -877f,
           "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(cancelBtn, iTween.Hash("y", -1000f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(nextBtn, iTween.Hash("x", 1238f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(backBtn, iTween.Hash("x", -1238f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(buyBtn, iTween.Hash("x", 973f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(next, iTween.Hash("x", 973f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(colorSelection, iTween.Hash("x", -2446f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(rimsSelection, iTween.Hash("x", 2446f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));

        StartCoroutine(showCarSpecificationDialog());
        
    }
    /// <summary>
    /// The 0.3 s delay lets the slide-back animations get under way before the panel and the
    /// unlock-all button (at 1.3 scale) grow back.
    /// </summary>
    IEnumerator showCarSpecificationDialog()
    {
        yield return new WaitForSeconds(.3f);

        iTween.ScaleTo(carSpecificationDialog, iTween.Hash("x", 1, "y", 1,
        "time", 1f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
        iTween.ScaleTo(unlockAllLevelsBtn, iTween.Hash("x", 1.3f, "y", 1.3f,
        "time", 1f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
    }

    /// <summary>
    /// colorNumber is 1-based: a button passing 3 sets carColors[2] on the current car's material.
    /// </summary>
    public void changeCarColor(int colorNumber)
    {
        clickSound.Play();
        carMaterials[index_Car].color = carColors[colorNumber - 1];
    }



    /////////////////////////////////// TRACKS CODE///////////////////////////////
   
    public void nextBtnFun_Tracks()
    {
        clickSound.Play();
        buyBtn_Tracks.GetComponent<Button>().enabled = false;
        next_Tracks.GetComponent<Button>().enabled = false;
        iTween.MoveTo(myTracks[index_Track], iTween.Hash("x", -150f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        index_Track = index_Track + 1;
        iTween.MoveTo(myTracks[index_Track], iTween.Hash("x", 0,
            "time", .5f, "easetype", iTween.EaseType.linear, "islocal", true));
        if (index_Track == myTracks.Count - 1)
        {
            nextBtn_Tracks.GetComponent<Button>().enabled = false;
            nextBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            backBtn_Tracks.GetComponent<Button>().enabled = true;
            backBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 1f);

        }
        else
        {
            backBtn_Tracks.GetComponent<Button>().enabled = true;
            backBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        }
        StartCoroutine(showCoinsDialog_Tracks());

    }
    /// <summary>
    /// Mirror of nextBtnFun_Tracks; relies on the back arrow being disabled at index 0.
    /// </summary>
    public void backBtnFun_Tracks()
    {
        clickSound.Play();
        buyBtn_Tracks.GetComponent<Button>().enabled = false;
        next_Tracks.GetComponent<Button>().enabled = false;
        Debug.Log("Clicked");
        iTween.MoveTo(myTracks[index_Track], iTween.Hash("x", 150f,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        index_Track = index_Track - 1;
        iTween.MoveTo(myTracks[index_Track], iTween.Hash("x", 0,
            "time", .5f, "easetype", iTween.EaseType.linear, "islocal", true));
        if (index_Track == 0)
        {
            nextBtn_Tracks.GetComponent<Button>().enabled = true;
            nextBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            backBtn_Tracks.GetComponent<Button>().enabled = false;
            backBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            nextBtn_Tracks.GetComponent<Button>().enabled = true;
            nextBtn_Tracks.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        StartCoroutine(showCoinsDialog_Tracks());
    }
    /// <summary>
    /// Same unlock check as showCoinsDialog, keyed by UnlockedTrack_N; it only updates the price
    /// text and has no stat bars.
    /// </summary>
    IEnumerator showCoinsDialog_Tracks()
    {
        yield return new WaitForSeconds(.3f);

        if (PlayerPrefs.GetInt("UnlockedTrack_" + index_Track) == 0)
        {
            trackCoinsDialog.SetActive(true);
            iTween.ScaleTo(next_Tracks, iTween.Hash("x", 0, "y", 0,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(buyBtn_Tracks, iTween.Hash("x", 1, "y", 1,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            buyBtn_Tracks.GetComponent<Button>().enabled = true;
            next_Tracks.GetComponent<Button>().enabled = false;
        }
        else
        {
            trackCoinsDialog.SetActive(false);
            iTween.ScaleTo(buyBtn_Tracks, iTween.Hash("x", 0, "y", 0,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(next_Tracks, iTween.Hash("x", 1, "y", 1,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            buyBtn_Tracks.GetComponent<Button>().enabled = false;
            next_Tracks.GetComponent<Button>().enabled = true;
        }
        trackCoinsText.text = this.trackCoins[index_Track].ToString();
    }


    /// <summary>
    /// Fixes the chosen car and swaps the car canvas for the track canvas, switching music and,
    /// unless ads are removed, showing an interstitial.
    /// </summary>
    public void nextBtn_CARS()
    {
        clickSound.Play();
        this.selectedCarIndex = this.index_Car;
        CarSelectionCanvas.SetActive(false);
        LevelSelectionCanvas.SetActive(true);
        mainMenuSound.Stop();
        trackSeelctionSound.Play();
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,
            "Track Selection");
        selectionText.text = "Track Selection";
    }

    /// <summary>
    /// Goes back to car selection; index_Track and selectedCarIndex keep their values.
    /// </summary>
    public void backBtn_TRACKS()
    {
        clickSound.Play();
        LevelSelectionCanvas.SetActive(false);
        CarSelectionCanvas.SetActive(true);
        trackSeelctionSound.Stop();
        mainMenuSound.Play();
        selectionText.text = "Car Selection";
    }

    /// <summary>
    /// Closes settings and re-enables both header buttons, undoing what settingBtn and
    /// freeCoinsDialogFun disable.
    /// </summary>
    public void settingSaveBtn()
    {
        clickSound.Play();
        settingsDialog.SetActive(false);
        settingsBtn.GetComponent<Button>().enabled = true;
        freeCoinsBtn.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Disables free coins while settings is open so the two dialogs cannot both be opened from the
    /// header.
    /// </summary>
    public void settingBtn()
    {
        clickSound.Play();
        freeCoinsBtn.GetComponent<Button>().enabled = false;
        settingsDialog.SetActive(true);
    }

    /// <summary>
    /// Opens a fixed store page through the platform's URL handler.
    /// </summary>
    public void rateUsFun()
    {
        clickSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.driftcar");
    }

    /// <summary>
    /// Free coins disables the settings button for the same reason settingBtn disables free coins.
    /// </summary>
    public void freeCoinsDialogFun()
    {
        clickSound.Play();
        settingsBtn.GetComponent<Button>().enabled = false;
        freeCoinsDialog.SetActive(true);
    }

    public void freeCoinsBackBtn()
    {
        clickSound.Play();
        settingsBtn.GetComponent<Button>().enabled = true;
        freeCoinsBtn.GetComponent<Button>().enabled = true;
        freeCoinsDialog.SetActive(false);
    }

    /// <summary>
    /// Flips steering mode and writes it to the shared GameManager field so the race scene can read
    /// it; the sprite passed in is updated to match.
    /// </summary>
    public void carSteeringSettings(Button btn)
    {
        clickSound.Play();
        if (this.steeringFlag)
        {
            btn.GetComponent<Image>().sprite = this.carControlUsingSensor;
            this.steeringFlag = false;
            GameManager.isSteeringModeControlling = false;
        }
        else
        {
            btn.GetComponent<Image>().sprite = this.carControlUsingButtons;
            this.steeringFlag = true;
            GameManager.isSteeringModeControlling = true;
        }
    }

    /// <summary>
    /// Switching off mutes all audio through AudioListener.volume, including the click just played;
    /// the knob moves between -41 and 41.
    /// </summary>
    public void musicSoundsToggle(GameObject obj)
    {
        clickSound.Play();
        if (this.musicFlag)
        {
            iTween.MoveTo(obj, iTween.Hash("x", -41,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.musicFlag = false;
            AudioListener.volume = 0;
            GameManager.volumeFlag = false;
        }
        else
        {
            iTween.MoveTo(obj, iTween.Hash("x", 41,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.musicFlag = true;
            AudioListener.volume = 1;
            GameManager.volumeFlag = true;
        }
    }

    /// <summary>
    /// Only moves the knob (80 off, 150.8 on) and flips effectsFlag; no GameManager field is
    /// written here.
    /// </summary>
    public void effectSoundsToggle(GameObject obj)
    {
        clickSound.Play();
        if (this.effectsFlag)
        {
            iTween.MoveTo(obj, iTween.Hash("x", 80,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.effectsFlag = false;
        }
        else
        {
            iTween.MoveTo(obj, iTween.Hash("x", 150.8f,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.effectsFlag = true;
        }
    }

    /// <summary>
    /// Writes the skidmark choice to GameManager so it lasts across scene loads, with knob
    /// positions matching Awake.
    /// </summary>
    public void skidmarksToggle(GameObject obj)
    {
        clickSound.Play();
        if (this.skidMarksFlag)
        {
            iTween.MoveTo(obj, iTween.Hash("x", -52,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.skidMarksFlag = false;
            GameManager.isSkidmarksActive = false;
        }
        else
        {
            iTween.MoveTo(obj, iTween.Hash("x", 35,
            "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            this.skidMarksFlag = true;
            GameManager.isSkidmarksActive = true;
        }
    }

    /// <summary>
    /// Only opens the confirmation; the purchase happens in yesBtn_Tracks.
    /// </summary>
    public void buyBtnTracks_fun()
    {
        clickSound.Play();
        trackBuyConfimationDialog.SetActive(true);
    }

    public void buyBtnCars_fun()
    {
        clickSound.Play();
        carBuyConfimationDialog.SetActive(true);
    }

    /// <summary>
    /// Shared by several dialogs' No buttons; it also re-arms Escape so the exit dialog can open
    /// again.
    /// </summary>
    public void noBtnDialogs(GameObject obj)
    {
        clickSound.Play();
        escapeFlag = true;
        obj.SetActive(false);
    }

    /// <summary>
    /// Balance comes from the coin display, which must hold a plain integer for int.Parse; the
    /// displayed and stored values are then both set to the new total.
    /// </summary>
    public void yesBtn_Cars()
    {
        clickSound.Play();
        int totalCoins = int.Parse(totalAchievedCoins.text);
        // An exact match is enough, since a balance equal to the price still buys.
        if (totalCoins >= carCoins[index_Car])
        {
            int cash = int.Parse(totalAchievedCoins.text);
            cash -= carCoins[index_Car];
            // For example, 12000 with a price of 8000 shows and stores 4000, with the unlock key.
            totalAchievedCoins.text = cash.ToString();
            PlayerPrefs.SetInt("myGameCoins", cash);
            // Writing 1 here makes later showCoinsDialog calls treat this car as owned.
            PlayerPrefs.SetInt("UnlockedCar_" + index_Car, 1);
            coinsDialog.SetActive(false);
            buyBtn.GetComponent<Button>().enabled = false;
            next.GetComponent<Button>().enabled = true;
            iTween.ScaleTo(next, iTween.Hash("x", 1, "y", 1,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(buyBtn, iTween.Hash("x", 0, "y", 0,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            carBuyConfimationDialog.SetActive(false);
        }
        else
        {
            excusedDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as yesBtn_Cars for tracks: e.g. 6000 coins with a 2500 price leaves 3500 and sets
    /// UnlockedTrack_N to 1.
    /// </summary>
    public void yesBtn_Tracks()
    {
        clickSound.Play();
        int totalCoins = int.Parse(totalAchievedCoins.text);
        if (totalCoins >= trackCoins[index_Track])
        {
            int cash = int.Parse(totalAchievedCoins.text);
            cash -= trackCoins[index_Track];
            totalAchievedCoins.text = cash.ToString();
            PlayerPrefs.SetInt("myGameCoins", cash);
            PlayerPrefs.SetInt("UnlockedTrack_" + index_Track, 1);
            trackCoinsDialog.SetActive(false);
            buyBtn_Tracks.GetComponent<Button>().enabled = false;
            next_Tracks.GetComponent<Button>().enabled = true;
            iTween.ScaleTo(next_Tracks, iTween.Hash("x", 1, "y", 1,
            "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.ScaleTo(buyBtn_Tracks, iTween.Hash("x", 0, "y", 0,
            "time", 1, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            trackBuyConfimationDialog.SetActive(false);
        }
        else
        {
            excusedDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Product indices passed in this class: 0 remove ads, 1 all cars, 2 all tracks, and 3 to 6 the
    /// four coin packs.
    /// </summary>
    public void unlockAllCars()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(1);
    }

    public void unlockAllTracks()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(2);
    }

    /// <summary>
    /// Only opens the offer dialog; RewardedVideoYes plays the video.
    /// </summary>
    public void getFreeCoins()
    {
        clickSound.Play();
        this.rewardedVideoDialog.SetActive(true);
    }

    //////////////////////////////////VIRTUAL CURRENCY IN-APP PURCHASE////////////////////
    public void getFreeCoins_pkg1()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(3);
    }

    public void getFreeCoins_pkg2()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(4);
    }

    public void getFreeCoins_pkg3()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(5);
    }

    /// <summary>
    /// Unlike the other purchase buttons, no click sound is played here.
    /// </summary>
    public void removeAdsBtn()
    {
        GSF_InAppController.Instance.BuyInAppProduct(0);
    }

    public void getFreeCoins_pkg4()
    {
        clickSound.Play();
        GSF_InAppController.Instance.BuyInAppProduct(6);
    }
    ////////////////////////////////////////////////////

    public void RewardedVideoYes()
    {
        clickSound.Play();
        // Removing before adding leaves exactly one subscription, so repeated taps do not pay the
        // reward more than once per completion.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(5))
        {
            ConsoliAds.Instance.ShowRewardedVideo(5);
            ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBack;
            ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBack;
        }
        else
        {
            RewardedVideoNo();
        }
    }

    /// <summary>
    /// Unsubscribes first so each video pays once, then adds 5000 to the stored balance: 3000
    /// becomes 8000 on screen and in PlayerPrefs.
    /// </summary>
    void RewardedVideoCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBack;
        int totalCoins = PlayerPrefs.GetInt("myGameCoins");
        totalCoins += 5000;
        instance.totalAchievedCoins.text = totalCoins.ToString();
        PlayerPrefs.SetInt("myGameCoins", totalCoins);
    }

    /// <summary>
    /// Also reached from RewardedVideoYes when no video is ready.
    /// </summary>
    public void RewardedVideoNo()
    {
        this.rewardedVideoNotAvailbaleDialog.SetActive(true);
    }

    /// <summary>
    /// Shares a store link built from the ad SDK's bundle identifier, passing null as the third
    /// argument.
    /// </summary>
    public void shareBtnFun()
    {
        string message = "Please see the attached link: ";
        string URL = "https://play.google.com/store/apps/details?id=" + ConsoliAds.Instance.bundleIdentifier;
        NPBinding.Sharing.ShareURLOnSocialNetwork(message, URL, null);
    }
}
