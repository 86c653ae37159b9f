using UnityEngine;

/// <summary>
/// Pilot of an enemy mech: wants the player dead without being in danger, senses both each frame
/// and walks the mech after its navigation agent.
/// </summary>
public class MechAIPilot : BaseAIPilot {

    /// How close the mech walks to its navigation agent
    public float FollowDistance = 2f;

    private MechController m_mechController;
    private MechProperties m_mechProperties;
    private int m_lastHealth = -1;
    private float m_overrideUntil;

    protected override void Awake() {
        WorldState = new MechWorldState();
        Goal = new BaseGoal(new Pair<string, bool>(MechWorldState.PlayerIsDead, true),
                            new Pair<string, bool>(MechWorldState.InDanger, false));
        base.Awake();

        MechNavigationAgent = new GameObject(name + " Navigation");
        MechNavigationAgent.transform.position = transform.position;
        MechNavigationAgent.AddComponent<Pathfinder>();
    }

    void Start() {
        m_mechController = GetComponent<MechController>();
        m_mechProperties = GetComponent<MechProperties>();
    }

    protected override void Update() {
        WorldState.SetStateValue(MechWorldState.PlayerIsDead, GameObject.FindGameObjectWithTag("Player") == null);

        // A hit puts the mech in danger; an action that does not get it out of danger gives way
        // so that the next plan weighs the new health.
        int health = m_mechProperties.definition.currentHealth;
        if (m_lastHealth >= 0 && health < m_lastHealth) {
            WorldState.SetStateValue(MechWorldState.InDanger, true);
            if (m_currentAction != null && m_currentAction.IsActionInEffect &&
                !m_currentAction.Effects.Contains(new Pair<string, bool>(MechWorldState.InDanger, false))) {
                m_currentAction.TerminateAction();
            }
        }
        m_lastHealth = health;

        base.Update();

        if (Time.time < m_overrideUntil) {
            return;
        }
        Vector3 toAgent = MechNavigationAgent.transform.position - transform.position;
        toAgent.y = 0f;
        if (toAgent.magnitude > FollowDistance) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(toAgent), 0.08f);
            if (Mathf.Abs(gameObject.GetAnglesOffFromFacing(MechNavigationAgent)) < 45f) {
                m_mechController.StepForward();
            }
        }
    }

    /// Stops following the navigation agent for the given time
    public void OverrideMovement(float seconds) {
        m_overrideUntil = Time.time + seconds;
    }

    void OnDestroy() {
        Destroy(MechNavigationAgent);
    }
}
