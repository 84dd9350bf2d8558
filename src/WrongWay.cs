/*
 * Shows "WRONG WAY!!" based on two position samples taken 1.5 s apart.
 */
using UnityEngine;
using UnityEngine.UI;

public class WrongWay : MonoBehaviour
{
    private Vector3 currPos;
    private Vector3 prevPos;
    public Text wrongWay;
    void Start()
    {
        wrongWay.text=string.Empty;
        currPos = this.gameObject.transform.position;
        prevPos = this.gameObject.transform.position;
        InvokeRepeating("UpdatePosition", 0f, 1.5f);
    }

    void UpdatePosition()
    {
        prevPos = currPos;
        currPos = this.gameObject.transform.position;
    }

    void Update()
    {
        // The y of Cross(currPos, prevPos) gives the direction of travel around the world origin
        // in the XZ plane. Moving from (1,0,0) to (0,0,1) gives 1 and clears the text; the reverse
        // gives -1 and shows it.
        if (Vector3.Cross(currPos, prevPos).y < 0)
        {
            wrongWay.text = "WRONG WAY!!";
        }
        else if (Vector3.Cross(currPos, prevPos).y >= 0)
        {
            wrongWay.text = string.Empty;
        }
    }
}
