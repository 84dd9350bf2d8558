/*
 * Marks cars 0 and 1 and track 0 as unlocked on every Awake, overwriting any saved value for those
 * keys.
 */
using UnityEngine;

public class PlayerPreferences : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        PlayerPrefs.SetInt("UnlockedCar_" + 0, 1);
        PlayerPrefs.SetInt("UnlockedCar_" + 1, 1);
        PlayerPrefs.SetInt("UnlockedTrack_" + 0, 1);
    }
}
