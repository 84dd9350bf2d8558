/*
 * Holds scene-wide flags that other scripts use through Instance; Awake clears the per-object
 * flags on each load. The static settings belong to the class, not the object, so they keep their
 * values across scene loads and Awake leaves them untouched.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager Instance;

    public bool isSkidMarkStart;
    public bool skidmarkVariable;
    public bool reverseBtnFlag;
    public bool leftBtnFlag;
    public bool rightBtnFlag;
    public bool skidmarkFlag;
    /// <summary>
    /// Filled from the car's max speed in DriftTimeCalculations.Start.
    /// </summary>
    public float carInitialSpeed;
    public static bool volumeFlag = true;
    public static bool isSoundActive = true;
    public static bool isSteeringModeControlling = true;
    public static bool isSkidmarksActive = true;

    private void Awake()
    {
        Instance = this;
        isSkidMarkStart = false;
        skidmarkVariable = false;
        reverseBtnFlag = false;
        leftBtnFlag = false;
        rightBtnFlag = false;
        skidmarkFlag = false;
    }

    // Use this for initialization
    void Start()
    {

    }
}
