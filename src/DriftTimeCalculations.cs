/*
 * Drives the race HUD for a drifting car. While GameManager reports skid marks, it grows a drift
 * counter each frame, and an edge counter when both edge flags are set. When either condition
 * ends, it folds that counter into its running total. Awake registers the instance and applies the
 * sound setting; Start caches the car's top speed and counts checkpoints; Update runs the counters
 * and the wrong-way and speed labels. Counters are kept as integer text in UI Text fields, so
 * every field parsed here must hold an integer, optionally signed, or int.Parse throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DriftTimeCalculations : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; a later instance replaces an earlier one.
    /// </summary>
    public static DriftTimeCalculations instance;

    public GameObject driftObject;
    public Text driftText;
    public Text rewardedText;
    public Text carSpeedText;
    public GameObject leftWall;
    public GameObject rightWall;
    public GameObject edgePointsDialog;
    public Text edgePointsText;
    /// <summary>
    /// Edge points accumulate only while this and the right flag are both true.
    /// </summary>
    public bool edgePointsCounterFlag_left;
    public bool edgePointsCounterFlag_right;
    public bool isWrongWay;
    public Text wrongWayText;
    public Text lapNumberText;
    public int totalLapsCheckPoints;
    public int totalCrossedCheckPoints;
    public bool lapResetFlag;
    private Vector3 currentPosition;
    private Vector3 previousPosition;
    public Text wallColliderText;
    /// <summary>
    /// When true, a finished counter is subtracted from its total instead of added, and live
    /// counters are drawn red.
    /// </summary>
    public bool wallColliderFlag;
    /// <summary>
    /// Cleared while removeDialog runs and set again at its end; Update checks it before closing
    /// the edge dialog.
    /// </summary>
    private bool dialogFlag;
    public Text totalAchievedDriftPoints;
    public Text totalAchievedEdgePoints;

    private void Awake()
    {
        instance = this;
        isWrongWay = false;
        lapResetFlag = false;
        wallColliderFlag = false;
        dialogFlag = true;
        // volumeFlag is static, so the sound choice carries across scene loads;
        // AudioListener.volume scales all audio heard in the scene.
        if (GameManager.volumeFlag)
        {
            AudioListener.volume = 1f;
            GameManager.isSoundActive = true;
        }
        else
        {
            AudioListener.volume = 0f;
            GameManager.isSoundActive = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Cached before any button changes maxspeed, so reverseBtnDown and reverseBtnUp can
        // restore it.
        GameManager.Instance.carInitialSpeed = RCC_CarControllerV3.instance.maxspeed;
        edgePointsCounterFlag_left = false;
        edgePointsCounterFlag_right = false;

        // One checkpoint per car direction object; the crossed count starts at zero.
        totalLapsCheckPoints = CarControllingScript.instance.carDirectionObject.Count;
        totalCrossedCheckPoints = 0;

        // Runs every 1.5 s, starting immediately.
        InvokeRepeating("GetCarCurrentPosition", 0.0f, 1.5f);

    }

    // Update is called once per frame
    void Update()
    {
        CheckIsWrongWay();
        if (GameManager.Instance.isSkidMarkStart)
        {
            driftObject.SetActive(true);
            startDriftingPoints();
            if (edgePointsCounterFlag_left == true && edgePointsCounterFlag_right == true)
            {
                edgePointsDialog.SetActive(true);
                startEdgePoints();
            }
            else
            {
                // While skidding without both edge flags, this runs every frame; after the first
                // call the counter is 0, so later calls add nothing to the total.
                if (dialogFlag)
                    removeDialog(edgePointsDialog, edgePointsText,totalAchievedEdgePoints);
            }
        }
        else
        {
            // Runs every frame while not skidding; only the first call after a skid moves points,
            // because the counter is then reset to 0.
            removeDialog(driftObject, driftText, totalAchievedDriftPoints);
        }

        carSpeedText.text = RCC_CarControllerV3.instance.maxspeed.ToString();
    }

    /// <summary>
    /// Moves a counter's value into its total and hides its dialog. int.Parse accepts the leading
    /// '+' the counters are written with: "+40" with a total of "100" gives 140, or 60 if
    /// wallColliderFlag is set.
    /// </summary>
    void removeDialog(GameObject obj, Text t,Text achievePoints)
    {
        dialogFlag = false;
        if (wallColliderFlag == true)
        {
            int i = int.Parse(t.text);
            int total = int.Parse(achievePoints.text);
            total -= i;
            achievePoints.text = total.ToString();
        }
        else
        {
            int i = int.Parse(t.text);
            int total = int.Parse(achievePoints.text);
            total += i;
            achievePoints.text = total.ToString();
        }
        obj.SetActive(false);
        t.text = (0).ToString();
        dialogFlag = true;
    }

    void startEdgePoints()
    {
        if(wallColliderFlag == true)
        {
            edgePointsText.color = Color.red;
        }
        else
        {
            edgePointsText.color = Color.blue;
        }
        // One point per frame, so the rate depends on the frame rate.
        int points = int.Parse(edgePointsText.text);
        points += 1;
        edgePointsText.text = "+" + points.ToString();
    }

    void startDriftingPoints()
    {
        // Adds 2 per frame. Starting from 0, the counter reaches 200 on the 100th frame and hits
        // 300 and 600 exactly, each firing one reward popup; an odd starting value would skip
        // both.
        int points = int.Parse(driftText.text);
        points += 2;
        if (points >= 200)
        {
            // Green from 200 up, then overridden below: red against a wall, white under 200.
            driftText.color = new Color(0, 255, 0, 255);
            if (points == 300)
            {
                StartCoroutine(rewardedFun("GREAT!"));
            }
            else if (points == 600)
            {
                StartCoroutine(rewardedFun("SUPERB!"));
            }
        }
        else
        {
            driftText.color = new Color(255, 255, 255, 255);
        }
        driftText.text = "+" + points.ToString();
        if (wallColliderFlag == true)
        {
            driftText.color = Color.red;
        }
        else if (points < 200)
        {
            driftText.color = Color.white;
        }
    }

    private void GetCarCurrentPosition()
    {
        // Shifts the stored sample into previousPosition every 1.5 s.
        previousPosition = currentPosition;
    }

    private void CheckIsWrongWay()
    {
        if (isWrongWay == true)
        {
            wrongWayText.enabled = true;
        }
        if (isWrongWay == false)
        {
            wrongWayText.enabled = false;
        }
    }

    private void FixedUpdate()
    {
        GetDistanceBetweenCarAndWall();
    }

    public void GetDistanceBetweenCarAndWall()
    {
    }

    public void reverseBtnDown()
    {
        // Pressing and releasing reverse both restore the speed cached in Start, and set the
        // reverse flag and both steering flags together.
        RCC_CarControllerV3.instance.maxspeed = GameManager.Instance.carInitialSpeed;
        GameManager.Instance.reverseBtnFlag = true;
        GameManager.Instance.leftBtnFlag = true;
        GameManager.Instance.rightBtnFlag = true;
    }

    public void reverseBtnUp()
    {
        RCC_CarControllerV3.instance.maxspeed = GameManager.Instance.carInitialSpeed;

        GameManager.Instance.reverseBtnFlag = false;
        GameManager.Instance.leftBtnFlag = false;
        GameManager.Instance.rightBtnFlag = false;
    }

    public void accelerationBtn()
    {
        // Top speed switches to CarSpeedController's value 2 s after the press; each press starts
        // its own coroutine.
        StartCoroutine(reduceSpeed());
    }

    IEnumerator reduceSpeed()
    {
        yield return new WaitForSeconds(2.0f);
        RCC_CarControllerV3.instance.maxspeed = CarSpeedController.instance.carMaxSpeed;
    }

    //Rewarded
    IEnumerator rewardedFun(string text)
    {
        rewardedText.text = text;
        // Pops the text to full scale with an elastic ease over 0.5 s, holds, then shrinks it to
        // zero in 0.1 s, so it shows for about 1.1 s.
        iTween.ScaleTo(rewardedText.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        yield return new WaitForSeconds(1.0f);
        iTween.ScaleTo(rewardedText.gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
    }
}
