/*
 * Strafes and shoots at the player while in danger, reusing StrictlyFireAction's setup, refresh
 * loop and TryShoot but replacing its chase logic. StartAction launches StraffingLoop, which runs
 * for a timed window. During that window it sidesteps near the starting point, turns toward the
 * player and fires. When the window closes, or the action stops being in effect, the loop calls
 * EndAction. That clears InDanger and sets PlayerIsDead in the world state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FireAndDodgeAction : StrictlyFireAction {

    MechController m_mechController;
    Rigidbody m_rigidBody;
    Vector3 m_startPosition;

    float m_dodgeDistance;
    float m_secondsWaited;

    void Start() {
        base.Start();
        m_mechProperties = GetComponent<MechProperties>();
        m_dodgeDistance = 2.0f;
    }

    /// <summary>
    /// The cost rises as health falls. A ratio above 0.7 costs 1, above 0.3 costs 3, and anything
    /// else costs 5, so 50 of 100 health gives 0.5 and a cost of 3.
    /// </summary>
    public override int GetCost() {
        var maxHealth = m_mechProperties.definition.totalHealth;
        var currentHealth = m_mechProperties.definition.currentHealth;

        var healthRatio = (float) currentHealth / (float) maxHealth;

        if (healthRatio > 0.7) {
            return 1;
        }
        if (healthRatio > 0.3) {
            return 3;
        }
        return 5;
    }

    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
        effects.Add(new Pair<string, bool>(MechWorldState.InDanger, false));
        effects.Add(new Pair<string, bool>(MechWorldState.PlayerIsDead, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
        preconditions.Add(new Pair<string, bool>(MechWorldState.InDanger, true));
        return preconditions;
    }

    protected override void StartAction () {
        base.StartAction();
        // The loop runs until its first yield before this method continues. That yield comes
        // before any use of m_mechController or m_rigidBody, so assigning them after the
        // StartCoroutine call is in time. Left or right is a coin flip, and flying has about a
        // one-in-five chance.
        StartCoroutine(StraffingLoop(0.5f, UnityEngine.Random.value >= 0.5f, UnityEngine.Random.value >= 0.8f));
        m_rigidBody = GetComponent<Rigidbody>();
        m_rigidBody.velocity = m_rigidBody.velocity/10f;
        m_mechController = GetComponent<MechController>();
        GetComponent<BaseAIPilot>().MechNavigationAgent.GetComponent<Pathfinder>().ClearWayPoints();
    }

    protected override void UpdateAction () {
        // This replaces the parent's chase logic entirely, so only the weapon range is refreshed
        // here and no waypoint is set toward the player.
        m_weaponRange = m_mechProperties.definition.getCurrentWeapon().range;
        return;
    }

    protected override void EndAction()
    {
        // Resetting the timer here lets the next run's StraffingLoop count its window from zero.
        m_secondsWaited = 0;
        m_rigidBody.velocity = m_rigidBody.velocity/5f;
        m_mechController.Idle();
        base.EndAction ();
    }

    /// Handles the straffing motions
    IEnumerator StraffingLoop(float secondsToWait, bool strafLeft, bool fly = false) {
        if (fly) {
            // Flying lengthens the window by 0.5 to 3 seconds. For example, a random value of 0.4
            // gives 0.5 + 1.0 + 0.5 = 2.0 seconds.
            secondsToWait += UnityEngine.Random.value * 2.5f + 0.5f;
        }
        GetComponent<MechAIPilot>().OverrideMovement(secondsToWait);
        m_startPosition = transform.position;

        while (m_secondsWaited < secondsToWait && this.IsActionInEffect) {
            yield return null;
            m_secondsWaited += Time.deltaTime;

            // Sidesteps are issued only while the mech is within m_dodgeDistance of where the loop
            // began.
            if (Vector3.Distance(m_startPosition, transform.position) < m_dodgeDistance) {
                if (strafLeft) {
                    m_mechController.StepLeft();
                    
                } else {
                    m_mechController.StepRight();
                }
            }

            if (fly) { 
                m_mechController.fly();
            }
            // On each frame there is a 0.1% chance to reverse the strafe direction and,
            // separately, to toggle flying.
            strafLeft = UnityEngine.Random.value <= 0.001 ? !strafLeft : strafLeft;
            fly = UnityEngine.Random.value <= 0.001 ? !fly : fly;

            
            Vector3 lookPos = m_player.transform.position - transform.position;
            lookPos.y = 0f;
            var rotation = Quaternion.LookRotation(lookPos);
            this.transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.08f);

            if (m_pathfinder.IsStopped) {
                m_pathfinder.ClearWayPoints();
                m_pathfinder.transform.position = transform.position;
            }

            // Only shoot when the player is visible
            TryShoot(-1);
        }

        EndAction();
    }
}
