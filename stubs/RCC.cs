// Plain stand-in for the car controller asset (RCC): its settings, camera and car controller hold the values
// the scripts set and read. The car physics is not rebuilt; the host reports skids, moves and triggers.
using UnityEngine;

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float TPSDistance;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>The car controller that woke last.</summary>
    public static RCC_CarControllerV3 instance;
    public float maxspeed;

    void Awake()
    {
        instance = this;
    }
}
