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
		// One tide every Time seconds, TideRange above and below where the water started.
		float range = Mathf.Sin(UnityEngine.Time.time * 2f * Mathf.PI / Time) * TideRange;
		transform.position += Vector3.up * (range - currentRange);
		currentRange = range;
	}
}
