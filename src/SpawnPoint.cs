using UnityEngine;

public class SpawnPoint : MonoBehaviour 
{	
	void Start ()
    {
		RaycastHit hit;

        // Snaps to the ground only if it lies within 50 units below; otherwise the point stays
        // where it was placed.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 50f))
		{
			transform.position = hit.point;
		}
		Spawn(GameObject.FindGameObjectWithTag("Player").transform);
	}

    //Update the position of the spawned mech to your position for starting level
    public void Spawn(Transform mechSpawned)
    {
        // Lifts the mech 1.5 units above the ground point.
        mechSpawned.transform.position = transform.position + Vector3.up * 1.5f;
    }
}
