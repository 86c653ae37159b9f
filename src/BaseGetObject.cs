/*
 * Walks the object to the nearest GameObject carrying the tag that a subclass supplies, then ends
 * the action on arrival so that its effects are written into the world state. The cost is the
 * straight-line distance to that object, rounded up, so 3.2 units costs 4.
 */
using System;
using UnityEngine;

public abstract class BaseGetObject : BaseAction {

	public float Range = 1.0f;
	protected GameObject m_objectToFetch;
	protected Pathfinder m_pathFinder;

    public override int GetCost() {
        return (int)Math.Ceiling(Vector3.Distance(GetObjectToFetch().transform.position, this.transform.position));
    }

    /// Gets the tag of the object this action uses, null if none
    protected abstract string m_tagToFind { get; }

    protected override void StartAction () {
		m_pathFinder = GetComponent<Pathfinder> ();
		m_objectToFetch = GetObjectToFetch ();
		
		if(m_pathFinder != null) {
		    m_pathFinder.AddRegularWayPoint(m_objectToFetch.transform.position, PathFinderCallback, Range);
		}
	}

	/// <summary>
	/// A failed waypoint restarts the action. The restart picks the nearest object again and queues
	/// a new waypoint.
	/// </summary>
	void PathFinderCallback(bool waypointHit) {
		if(waypointHit) {
			EndAction();
		} else {
			StartAction ();
		}
	}

	protected override void UpdateAction () {

	}

	/// <summary>
	/// Gets the closest object with tag provided by m_tagToFind.
	/// </summary>
	protected virtual GameObject GetObjectToFetch() {
		GameObject[] objectsOfTag = GameObject.FindGameObjectsWithTag (m_tagToFind);
		GameObject closestObject = null;
		// This starts above any real distance, so the first object checked always wins. With no
		// tagged objects the method returns null.
		float shortestDistance = int.MaxValue;
		
		foreach (var objectOfTag in objectsOfTag) {
			float distance = Vector3.Distance(transform.position, objectOfTag.transform.position);
			if(distance < shortestDistance) {
				closestObject = objectOfTag;
				shortestDistance = distance;
			}
		}

		return closestObject;
	}
}
