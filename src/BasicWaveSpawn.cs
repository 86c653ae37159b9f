/*
 * Spawns one mechBot copy above this object at Start, then another every interval seconds, through
 * one endless coroutine.
 */
using System.Collections;
using UnityEngine;


public class BasicWaveSpawn : MonoBehaviour {
    public Transform mechBot;
    public float timeInterval = 20f;

	IEnumerator coroutine;

	void Start ()
    {
		// The interval is read once here, so changing timeInterval later keeps the old period.
		coroutine = respawnEnemies (timeInterval);
		StartCoroutine (coroutine);
	}

	void spawnEnemies(){
		Instantiate (mechBot, new Vector3 (transform.position.x, 26f, transform.position.z), Quaternion.identity);
	}
	IEnumerator respawnEnemies(float interval){

		while (true) {
			spawnEnemies ();
			yield return new WaitForSeconds (interval);
		}
	}
}
