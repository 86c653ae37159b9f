using UnityEngine;

/// <summary>
/// Sits on a child of the mech and sets the state of the mech's Animator.
/// </summary>
public class MechAnimator : MonoBehaviour {

    public enum AnimationState {
        Running
    }

    private Animator m_animator;

    void Awake() {
        m_animator = GetComponent<Animator>();
    }

    public void Start(AnimationState state) {
        m_animator.SetBool(state.ToString(), true);
    }

    /// Clears every animation state
    public void Stop() {
        foreach (var state in System.Enum.GetNames(typeof(AnimationState))) {
            m_animator.SetBool(state, false);
        }
    }
}
