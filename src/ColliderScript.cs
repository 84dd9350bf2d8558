/*
 * Turns trigger contacts between tagged parts of the car and tagged track colliders into state on
 * the shared DriftTimeCalculations and CarControllingScript instances. The branch that runs
 * depends on this object's tag and on the other collider's tag or name. Entering "boundries" sets
 * the edge and wall flags and leaving clears them, so they stay true only while the overlap lasts.
 * Direction markers are disabled as the car leaves them, set isWrongWay, and are handed to a
 * coroutine on CarControllingScript.
 */
using UnityEngine;

public class ColliderScript : MonoBehaviour
{
	bool flag;

	// Use this for initialization
	void Awake ()
	{
		flag = false;
	}

	void OnTriggerEnter(Collider col)
	{
		if (transform.gameObject.tag == "myCar" && col.gameObject.tag == "boundries") 
		{
			DriftTimeCalculations.instance.edgePointsCounterFlag_left = true;
			DriftTimeCalculations.instance.edgePointsCounterFlag_right = true;
		}

		if (transform.gameObject.tag == "wallCollider" && col.gameObject.tag == "boundries")
			DriftTimeCalculations.instance.wallColliderFlag = true;
	}

	public void OnTriggerExit (Collider col)
	{
		if (transform.gameObject.tag == "wallCollider" && col.gameObject.tag == "boundries")
			DriftTimeCalculations.instance.wallColliderFlag = false;
		
		// Each exit from this marker adds one to iterations. Odd counts leave isWrongWay true and
		// even counts clear it: from 0, the first exit gives 1 and marks wrong way, and the second
		// gives 2 and clears it. On even counts, both goingWrongWay and goingCorrect are started.
		if (transform.gameObject.tag == "carDirection" && col.gameObject.name == "Decision Collider") 
		{
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			CarControllingScript.instance.iterations++;
			DriftTimeCalculations.instance.isWrongWay = true;
			StartCoroutine(CarControllingScript.instance.goingWrongWay (col.gameObject));

			Debug.Log (CarControllingScript.instance.iterations % 2);

			if (CarControllingScript.instance.iterations % 2 == 0) 
			{
				DriftTimeCalculations.instance.isWrongWay = false;
				StartCoroutine(CarControllingScript.instance.goingCorrect (col.gameObject));
			}
		}

		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "goingWrongWay") 
		{
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			DriftTimeCalculations.instance.isWrongWay = true;
			StartCoroutine(CarControllingScript.instance.changeToGoingPerfect (col.gameObject));
		}

		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "goingPerfect") 
		{
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			DriftTimeCalculations.instance.isWrongWay = false;
			StartCoroutine(CarControllingScript.instance.changeToGoingWrong (col.gameObject));
		}

		if (transform.gameObject.tag == "myCar" && col.gameObject.tag == "boundries") 
		{
			DriftTimeCalculations.instance.edgePointsCounterFlag_left = false;
			DriftTimeCalculations.instance.edgePointsCounterFlag_right = false;
		}

		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "lapFinishCollider") 
		{
			Debug.Log (DriftTimeCalculations.instance.totalCrossedCheckPoints);
			// A lap counts only when the car is heading the right way and has made at least
			// totalLapsCheckPoints marker passes.
			if (DriftTimeCalculations.instance.isWrongWay == false && DriftTimeCalculations.instance.totalCrossedCheckPoints >= DriftTimeCalculations.instance.totalLapsCheckPoints) 
			{
				CarControllingScript.instance.isLevelCompleted = true;
				// int.Parse throws a FormatException unless the lap label holds a plain integer.
				int lapNumber = int.Parse (DriftTimeCalculations.instance.lapNumberText.text);
				lapNumber++;
				DriftTimeCalculations.instance.lapNumberText.text = lapNumber.ToString ();
				DriftTimeCalculations.instance.lapResetFlag = true;
			} 
			else
				Debug.Log ("Sorry, you are going wrong way...");

		}

		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "wrongWayCollider") 
		{
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			DriftTimeCalculations.instance.isWrongWay = true;
			StartCoroutine(CarControllingScript.instance.enableBoxCollider_1 (col.gameObject));
		}

		// Only this marker adds to totalCrossedCheckPoints, which is the count the lap check above
		// compares.
		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "notWrongWay") 
		{
			DriftTimeCalculations.instance.totalCrossedCheckPoints++;
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			DriftTimeCalculations.instance.isWrongWay = false;
			StartCoroutine(CarControllingScript.instance.enableBoxCollider_2 (col.gameObject));
		}

		if (transform.gameObject.tag == "carDirection" && col.gameObject.tag == "rightWay") 
		{
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			DriftTimeCalculations.instance.isWrongWay = false;
			StartCoroutine(CarControllingScript.instance.enableBoxCollider_3 (col.gameObject));
		}

	}
}
