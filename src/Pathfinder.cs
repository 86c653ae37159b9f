using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its own transform through a list of waypoints. Each waypoint calls back true when reached
/// within its range, or false when it is not reached within TimeLimit seconds.
/// </summary>
public class Pathfinder : MonoBehaviour {

    public float Speed = 10f;
    public float TimeLimit = 10f;

    private class WayPoint {
        public Vector3 position;
        public System.Action<bool> callback;
        public float range;
    }

    private List<WayPoint> m_wayPoints = new List<WayPoint>();
    private float m_wayPointStartTime;

    /// No waypoint left
    public bool IsStopped {
        get {
            return m_wayPoints.Count == 0;
        }
    }

    /// Holds still without dropping the waypoints; adding a waypoint resumes
    public bool IsPaused { get; set; }

    public void AddRegularWayPoint(Vector3 position, System.Action<bool> callback, float range) {
        if (IsStopped) {
            m_wayPointStartTime = Time.time;
        }
        m_wayPoints.Add(new WayPoint { position = position, callback = callback, range = range });
        IsPaused = false;
    }

    /// Drops every waypoint without calling back
    public void ClearWayPoints() {
        m_wayPoints.Clear();
    }

    void Update() {
        if (IsStopped) {
            return;
        }
        var wayPoint = m_wayPoints[0];
        bool reached = Vector3.Distance(transform.position, wayPoint.position) <= wayPoint.range;
        if (reached || Time.time - m_wayPointStartTime > TimeLimit) {
            // Dropped before the callback, which may add or clear waypoints
            m_wayPoints.RemoveAt(0);
            m_wayPointStartTime = Time.time;
            if (wayPoint.callback != null) {
                wayPoint.callback(reached);
            }
        } else if (!IsPaused) {
            transform.position = Vector3.MoveTowards(transform.position, wayPoint.position, Speed * Time.deltaTime);
        }
    }
}
