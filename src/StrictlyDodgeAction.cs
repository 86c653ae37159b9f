/*
 * Dodges by moving 1.5 units sideways relative to the player. If other enemies exist it then heads
 * to the nearest one, and it ends the action when the final waypoint reports back. It needs
 * InDanger true and clears InDanger and InImmediateDanger.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrictlyDodgeAction : BaseAction {

    /// <summary>
    /// This comes from the pilot's navigation agent, not from this object.
    /// </summary>
    private Pathfinder m_pathfinder;
    private MechProperties m_mechProperties;

    void Start() {
        m_mechProperties = GetComponent<MechProperties>();
    }

    /// <summary>
    /// Dodging gets cheaper as health drops. A ratio above 0.9 costs 5, above 0.2 costs 3, above
    /// 0.1 costs 1, and anything else costs 0, so 15% health costs 1.
    /// </summary>
    public override int GetCost() {
        var maxHealth = m_mechProperties.definition.totalHealth;
        var currentHealth = m_mechProperties.definition.currentHealth;
        var healthRatio = (float) currentHealth / (float) maxHealth;

        if (healthRatio > 0.9) {
            return 5;
        }
        if (healthRatio > 0.2) {
            return 3;
        }
        if (healthRatio > 0.1) {
            return 1;
        }
        return 0;
    }

    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
        effects.Add(new Pair<string, bool>(MechWorldState.InDanger, false));
        effects.Add(new Pair<string, bool>(MechWorldState.InImmediateDanger, false));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
        preconditions.Add(new Pair<string, bool>(MechWorldState.InDanger, true));
        return preconditions;
    }

    protected override void StartAction () {
        m_pathfinder = GetComponent<BaseAIPilot>().MechNavigationAgent.GetComponent<Pathfinder>();
        var awayFromPlayer = GameObject.FindGameObjectWithTag("Player");
        var direction = awayFromPlayer.transform.position - transform.position;
        var normalizedDirection = direction.normalized;

        // Try to go to the side of the hostile player
        var rotation = Quaternion.Euler(0, (System.Math.Round(UnityEngine.Random.value) == 0 ? 1 : - 1) * 90, 0);
        // Rotating the direction to the player by plus or minus 90 degrees about y gives a
        // perpendicular, so the mech sidesteps rather than retreats.
        var rotationToStrafeDirection = rotation * normalizedDirection;

        var xTranslation = rotationToStrafeDirection.x * 1.5f;
        var zTranslation = rotationToStrafeDirection.z * 1.5f;
        var strafePosition = new Vector3(transform.position.x + xTranslation, transform.position.y, transform.position.z + zTranslation);

        // Make the dodge
        m_pathfinder.ClearWayPoints();
        // The distance is tracked squared, matching sqrMagnitude. The fallback position is used
        // only when no other enemy exists.
        var closestEnemyPosition = new Vector3(int.MaxValue, 0f, 0f);	// Assume they aren't close
        float closestEnemyDistance = float.PositiveInfinity;
        var currentPosition = transform.position;
        // Excludes this object, so the nearest enemy is always another one.
        GameObject[] enemies = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), enemy => enemy != gameObject);

        foreach (var enemy in enemies) {
            var fromEnemyToThis = enemy.transform.position - currentPosition;
            var distanceSqr = fromEnemyToThis.sqrMagnitude;
            if (distanceSqr < closestEnemyDistance) {
                closestEnemyDistance = distanceSqr;
                closestEnemyPosition = enemy.transform.position;
            }
        }

        // With other enemies present, only the second waypoint carries the callback. The action
        // therefore ends only after reaching the nearest enemy, not at the strafe point.
        if (enemies.Length > 0) {
            m_pathfinder.AddRegularWayPoint(strafePosition, null, 0.5f);
            m_pathfinder.AddRegularWayPoint(closestEnemyPosition, EndMovement, 0.5f);
        } else {
            m_pathfinder.AddRegularWayPoint(strafePosition, EndMovement, 0.5f);
        }
    }

    protected override void UpdateAction () {
        return;
    }

    /// <summary>
    /// The action ends whether or not the move completed, so its effects are applied either way.
    /// </summary>
    void EndMovement(bool completedSuccessfully) {
        print("Ended");
        EndAction();
    }
}
