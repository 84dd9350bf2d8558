/*
 * Slides a row of level panels sideways with iTween so that one panel at a time sits at local x 0,
 * and dims whichever arrow button can go no further. The shared index marks the centred panel.
 * Each handler moves that panel off one side, steps the index, brings the neighbour to 0, and then
 * sets both buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelSelectionScript : MonoBehaviour
{
    public List<GameObject> myLevels;
    public GameObject nextBtn;
    public GameObject backBtn;
    /// <summary>
    /// Starts at 0, so the first panel in myLevels is the one expected at centre.
    /// </summary>
    private int index;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void nextBtnFun() {
        
        // The next button is disabled on the last panel, which keeps index+1 inside myLevels.
        iTween.MoveTo(myLevels[index], iTween.Hash("x",-3179f, "time", 0.5f, "easetype",iTween.EaseType.linear, "islocal", true));
        index = index+1;
        iTween.MoveTo(myLevels[index], iTween.Hash("x",0f, "time", 0.5f, "easetype",iTween.EaseType.linear, "islocal", true));
        if (index == myLevels.Count - 1) {
            nextBtn.GetComponent<Button>().enabled = false;
            // Half alpha greys out the disabled button, and alpha 1 restores it.
            nextBtn.GetComponent<Image>().color = new Color(1,1,1,0.5f);
            backBtn.GetComponent<Button>().enabled = true;
            backBtn.GetComponent<Image>().color = new Color(1,1,1,1);
        } else {
            backBtn.GetComponent<Button>().enabled = true;
            backBtn.GetComponent<Image>().color = new Color(1,1,1,1);
        }
    }
    public void backBtnFun () {
        Debug.Log("Clicked");
       // The current panel exits right to +3179 while the previous one returns to 0.
       iTween.MoveTo(myLevels[index], iTween.Hash("x",3179f, "time", 0.5f, "easetype",iTween.EaseType.linear, "islocal", true));
        
        index = index-1;
        iTween.MoveTo(myLevels[index], iTween.Hash("x",0f, "time", 0.5f, "easetype",iTween.EaseType.linear, "islocal", true));
        
        if (index == 0) {
            nextBtn.GetComponent<Button>().enabled = true;
            nextBtn.GetComponent<Image>().color = new Color(1,1,1,1);
            backBtn.GetComponent<Button>().enabled = false;
            backBtn.GetComponent<Image>().color = new Color(1,1,1,0.5f);
        } else {
            nextBtn.GetComponent<Button>().enabled = true;
            nextBtn.GetComponent<Image>().color = new Color(1,1,1,1);
        }
    }
}
