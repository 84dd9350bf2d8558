/*
 * Steers a 2D car with swipes. Every physics step pushes its Rigidbody2D along each set direction
 * flag, and each accepted swipe turns the car 90 degrees and rewrites the flags. In the starting
 * state only rightFlag is set, and a swipe in any direction is accepted. After the first accepted
 * swipe, a vertical swipe counts only while the car moves horizontally, and a horizontal one only
 * while it moves vertically, so the car turns but cannot reverse. Update also keeps the camera
 * centred on the car in x and y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeDetector : MonoBehaviour
{
    private Vector2 fingerDown;
    private Vector2 fingerUp;
    /// <summary>
    /// When false, swipes are also recognised while the finger is still moving, not only on
    /// release.
    /// </summary>
    public bool detectSwipeOnlyAfterRelease = false;

    public float carMovingSpeed;

    /// <summary>
    /// Minimum distance, in screen pixels, along the dominant axis before a swipe counts.
    /// </summary>
    public float SWIPE_THRESHOLD = 20f;

    public Text swipeTextBox;

    public GameObject myCar;

    /// <summary>
    /// Whole-degree z angles before and after a turn; their difference is the turn applied.
    /// </summary>
    public int currentRotation;
    public int previousRotation;

    public bool rightFlag;
    public bool leftFlag;
    public bool upFlag;
    public bool downFlag;

    public GameObject myCamera;

    // Use this for initialization
    IEnumerator Start()
    {

        currentRotation = 0;
        previousRotation = 0;
        // Starting heading: only a rightward push.
        rightFlag = true;
        leftFlag = false;
        upFlag = false;
        downFlag = false;
        yield return new WaitForSeconds(1.0f);
    }

    void moveTheCar()
    {
        if (upFlag == true)
        {
            // Forces add up every FixedUpdate, so speed keeps building unless drag or collisions
            // hold it back.
            myCar.GetComponent<Rigidbody2D>().AddForce(Vector3.up * carMovingSpeed);
        }
        if (downFlag == true)
        {
            myCar.GetComponent<Rigidbody2D>().AddForce(Vector3.down * carMovingSpeed);
        }
        if (leftFlag == true)
        {
            myCar.GetComponent<Rigidbody2D>().AddForce(Vector3.left * carMovingSpeed);
        }
        if (rightFlag == true)
        {
            myCar.GetComponent<Rigidbody2D>().AddForce(Vector3.right * carMovingSpeed);
        }
    }

    void FixedUpdate()
    {
        moveTheCar();
    }

    void Update()
    {
        // Copies only x and y, so the camera keeps its own depth.
        myCamera.transform.position = new Vector3(myCar.transform.position.x, myCar.transform.position.y, myCamera.transform.position.z);
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Both ends start at the touch point, so movement is measured from where the touch
                // began.
                fingerUp = touch.position;
                fingerDown = touch.position;
            }

            //Detects Swipe while finger is still moving on screen
            if (touch.phase == TouchPhase.Moved)
            {
                if (!detectSwipeOnlyAfterRelease)
                {
                    fingerDown = touch.position;
                    checkSwipe();
                }
            }

            //Detects swipe after finger is released from screen
            if (touch.phase == TouchPhase.Ended)
            {
                // Release always runs a check, whatever detectSwipeOnlyAfterRelease says.
                fingerDown = touch.position;
                checkSwipe();
            }
        }
    }

    void resetRotationValues()
    {
        currentRotation = 0;
        previousRotation = 0;
    }

    //////////////////////////////////////Detect Cardinal Swipes//////////////////////////////////////

    //Checks swipe direction
    void checkSwipe()
    {
        //If the vertical movement is greater than the horizontal movement and the vertical movement is greater than the swipe threshold
        if (verticalMove() > SWIPE_THRESHOLD && verticalMove() > horizontalValMove())
        {
            if (fingerDown.y - fingerUp.y > 0)//up swipe
            {
                // Left and right both set means the car is already moving vertically, so the swipe
                // is ignored.
                if ((leftFlag == true && rightFlag == true))
                {
                    //do nothing
                }
                else
                {
                    OnSwipeUp();
                    // Rounding both angles to whole degrees makes the applied turn 90: z of 359.6
                    // gives 360 and 450, a +90 turn. Up and left swipes turn +90, down and right
                    // swipes turn -90.
                    previousRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z);
                    currentRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z + 90f);
                    myCar.transform.Rotate(0f, 0f, currentRotation - previousRotation);
                    // The lock pair's two forces cancel, so only the swiped direction drives the car.
                    upFlag = true;
                    downFlag = false;
                    leftFlag = true;
                    rightFlag = true;
                }
            }
            else if (fingerDown.y - fingerUp.y < 0)//Down swipe
            {
                if ((leftFlag == true && rightFlag == true))
                {
                    //do nothing
                }
                else
                {
                    OnSwipeDown();
                    previousRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z);
                    currentRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z - 90f);
                    myCar.transform.Rotate(0f, 0f, currentRotation - previousRotation);
                    upFlag = false;
                    downFlag = true;
                    leftFlag = true;
                    rightFlag = true;
                }
            }
            // The end point becomes the new start even when the swipe was ignored, so one long
            // drag can give several swipes, each needing another SWIPE_THRESHOLD of travel.
            fingerUp = fingerDown;
        }

        //If the horizontal movement is greater than the vertical movement and the horizontal movement is greater than the swipe threshold
        else if (horizontalValMove() > SWIPE_THRESHOLD && horizontalValMove() > verticalMove())
        {
            if (fingerDown.x - fingerUp.x > 0)//Right swipe
            {
                // Up and down both set means the car is moving horizontally, so the swipe is
                // ignored.
                if ((upFlag == true && downFlag == true))
                {
                    //do nothing
                }
                else
                {
                    OnSwipeRight();
                    previousRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z);
                    currentRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z - 90f);
                    myCar.transform.Rotate(0f, 0f, currentRotation - previousRotation);
                    // Trace from moving up, with left, right and up set: a right swipe turns -90
                    // and clears left, so the up and down pushes cancel and only right remains.
                    leftFlag = false;
                    rightFlag = true;
                    upFlag = true;
                    downFlag = true;
                }
            }
            else if (fingerDown.x - fingerUp.x < 0)//Left swipe
            {
                if ((upFlag == true && downFlag == true))
                {
                    //do nothing
                }
                else
                {
                    OnSwipeLeft();
                    previousRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z);
                    currentRotation = System.Convert.ToInt32(myCar.transform.rotation.eulerAngles.z + 90f);
                    myCar.transform.Rotate(0f, 0f, currentRotation - previousRotation);
                    leftFlag = true;
                    rightFlag = false;
                    upFlag = true;
                    downFlag = true;
                }
            }
            fingerUp = fingerDown;
        }

        //No Movement at-all
        else
        {
        }
    }

    /// <summary>
    /// Equal vertical and horizontal distances satisfy neither branch in checkSwipe, so an exact
    /// diagonal does nothing.
    /// </summary>
    float verticalMove()
    {
        return Mathf.Abs(fingerDown.y - fingerUp.y);
    }

    float horizontalValMove()
    {
        return Mathf.Abs(fingerDown.x - fingerUp.x);
    }
    //////////////////////////////////CALLBACK FUNCTIONS/////////////////////////////
    void OnSwipeUp()
    {
        // Reports the swipe in the log and in the on-screen text box.
        Debug.Log("Swipe UP");
        swipeTextBox.text = "Swipe UP";
    }

    void OnSwipeDown()
    {
        Debug.Log("Swipe Down");
        swipeTextBox.text = "Swipe Down";
    }

    void OnSwipeLeft()
    {
        Debug.Log("Swipe Left");
        swipeTextBox.text = "Swipe Left";
    }

    void OnSwipeRight()
    {
        Debug.Log("Swipe Right");
        swipeTextBox.text = "Swipe Right";
    }
}
