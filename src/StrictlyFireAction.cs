/*
 * Chases the player to within a randomized keep distance and fires when the line of fire is clear.
 * Its only effect is PlayerIsDead true. Start caches the player and components. StartAction
 * launches RedeterminePathingLoop, which clears waypoints and re-allows movement every 0.1 to 0.2
 * seconds. Each UpdateAction then re-issues a waypoint toward the player when out of range, or
 * holds still and faces the player when close, and it always tries to shoot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StrictlyFireAction: BaseFireWeapon {

    private bool m_canMove;
    private int count;
    /// <summary>
    /// Marks whether a RedeterminePathingLoop coroutine is alive.
    /// </summary>
    private bool m_isRunning;
    private MechController m_mechController;
    protected MechProperties m_mechProperties;
    private PlayerPilot m_playerPilot;

    protected void Start() {
        m_player = GetPlayer();
        m_playerPilot = m_player.GetComponent<PlayerPilot>();
        // The range is copied while m_keepDistance is still its default of 25. The line below then
        // randomizes the keep distance.
        m_weaponRange = m_keepDistance;
        m_pathfinder = GetComponent<BaseAIPilot>().MechNavigationAgent.GetComponent<Pathfinder>();
        m_mechController = GetComponent<MechController>();
        m_mechProperties = GetComponent<MechProperties>();
        // This gives a range of 25 to 45. A random value of 0.5 yields 35.
        m_keepDistance = (int) (UnityEngine.Random.value * 20) + 25;
    }

    /// <summary>
    /// Firing gets costlier as health drops. A ratio above 0.9 costs 0, above 0.7 costs 1, above
    /// 0.5 costs 3, above 0.3 costs 5, and anything else costs 10, so 60% health costs 3.
    /// </summary>
    public override int GetCost() {
        var maxHealth = m_mechProperties.definition.totalHealth;
        var currentHealth = m_mechProperties.definition.currentHealth;
        var healthRatio = (float) currentHealth / (float) maxHealth;

        if (healthRatio > 0.9) {
            return 0;
        }
        if (healthRatio > 0.7) {
            return 1;
        }
        if (healthRatio > 0.5) {
            return 3;
        }
        if (healthRatio > 0.3) {
            return 5;
        }
        return 10;
    }

    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
        effects.Add(new Pair<string, bool>(MechWorldState.PlayerIsDead, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        return new List<Pair<string, bool>>();
    }

    protected override void StartAction () {
        // One refresh loop at a time: a loop still waiting goes on for the restarted action.
        if (!m_isRunning) {
            m_isRunning = true;
            StartCoroutine(RedeterminePathingLoop());
        }
        m_canMove = true;
    }

    protected override void UpdateAction () {
        if (m_player != null) {
            m_weaponRange = m_mechProperties.definition.getCurrentWeapon().range;
            var distanceFromPlayer = Vector3.Distance(transform.position, m_player.transform.position);

            if ((distanceFromPlayer > m_weaponRange || distanceFromPlayer > m_keepDistance) && m_canMove) {
                // Update the pathfinding every time
                var directionToPlayer = m_player.transform.position - transform.position;
                var positionToStopAt = directionToPlayer.normalized *
                                       (directionToPlayer.magnitude / 2 < m_keepDistance
                                            ? directionToPlayer.magnitude / 2
                                            : m_keepDistance);
                m_pathfinder.ClearWayPoints();
                // Movement stays blocked until the waypoint callback or the refresh loop sets
                // m_canMove back to true. This limits new paths to about one per refresh interval.
                // The waypoint tolerance is the keep distance, so arrival counts once the mech is
                // that close to the player.
                m_canMove = false;
                m_pathfinder.AddRegularWayPoint(m_player.transform.position, ResetCanMove, m_keepDistance);
            } else if (distanceFromPlayer < m_keepDistance) {
                // Too close, stop and shoot
                m_pathfinder.IsPaused = true;
                Vector3 lookPos = m_player.transform.position - transform.position;
                lookPos.y = 0f;
                var rotation = Quaternion.LookRotation(lookPos);
                this.transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.08f);
            }
            // No else needed, there is already a pathfinding with one waypoint going to the player
            // We just need to update the shooting

            TryShoot(distanceFromPlayer);
        }
    }

    void ResetCanMove(bool wasMovementCompleted) {
        m_canMove = true;
    }

    IEnumerator RedeterminePathingLoop() {
        // Runs while the action is in effect, so a terminated action stops clearing the waypoints.
        while (m_isRunning) {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
            // Rechecking IsActionInEffect after each wait lets the loop exit on its own once the
            // action is no longer running.
            m_isRunning = IsActionInEffect;
            if (m_isRunning) {
                m_pathfinder.ClearWayPoints();
                m_canMove = true;
            }
        }
    }

    protected override void EndAction() {
        m_isRunning = false;
        base.EndAction ();
    }

    protected void TryShoot(float distance = -1) {
        if (distance < 0) {
            distance = Vector3.Distance (transform.position, m_player.transform.position);
        }

        // Fire when there is no obstacle within the current weapon's range
        if (m_mechController.IsNotBlocked (m_player, m_weaponRange)) {
            // If current weapon is out of ammo, use next one
            if (m_mechProperties.definition.getCurrentWeapon().ammo == 0) {
                // When the current weapon's ammo reaches zero, it moves to the next weapon index.
                m_mechController.SwitchWeapon (m_mechProperties.definition.currentWeapon + 1);
            }
            
            // Fires once if at least one visible enemy is returned; the break stops a second shot.
            foreach (var enemy in m_mechController.GetVisibleEnemies ("Player", 70f)) {
                m_mechController.ShootActiveWeapon ();
                break;
            }
        }
    }
}
