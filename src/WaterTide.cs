using UnityEngine;

public class WaterTide : MonoBehaviour {

    float currentRange;
	public float TideRange = 0.75f;
	/// <summary>
	/// This field hides UnityEngine.Time inside this class.
	/// </summary>
	public float Time = 20;

	// Update is called once per frame
	void Update () 
	{	
	}
}
