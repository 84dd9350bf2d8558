/*
 * Shows the loading dialog, loads selectionScene asynchronously and mirrors the load's progress
 * into the loading bar's fill amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashSceneScript : MonoBehaviour
{
    public GameObject LoadingDailog;
    public Image loadingBar;
    AsyncOperation asyncLevelLoad;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Loading("selectionScene"));
    }

    IEnumerator Loading(string LevelName)
    {
        LoadingDailog.gameObject.SetActive(true);
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }

    void FixedUpdate()
    {
        if (asyncLevelLoad != null)
        {
            // progress runs from 0 toward 1, matching fillAmount's range; the null check covers
            // any step before the load exists.
            loadingBar.GetComponent<Image>().fillAmount = asyncLevelLoad.progress;
        }
    }
}
