using UnityEngine;

public class Spin : MonoBehaviour 
{

    public float speed = 100.0f;

	// Update is called once per frame
	void Update ()
    {
        // A fresh random axis each frame makes the tumbling irregular. speed is in degrees per
        // second.
        Vector3 spin = new Vector3(Random.value, Random.value, Random.value);
        transform.Rotate(spin, speed * Time.deltaTime);
    }
}
