using UnityEngine;
using UnityEngine.UI;
using CnControls;
public class CarSpeedController : MonoBehaviour 
{
	/// <summary>
	/// Holds the most recently awakened instance.
	/// </summary>
	public static CarSpeedController instance;
	public float carMaxSpeed;
	void Awake () 
	{
		instance = this;
	}
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
