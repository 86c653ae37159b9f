using System.Collections.Generic;

/// <summary>
/// The planner's view of the world: named facts that are true or false. A fact never set is false.
/// </summary>
public class BaseWorldState {

    private Dictionary<string, bool> m_state = new Dictionary<string, bool>();

    public bool GetStateValue(string key) {
        bool value;
        return m_state.TryGetValue(key, out value) && value;
    }

    public void SetStateValue(string key, bool value) {
        m_state[key] = value;
    }

    /// Whether every condition holds in this world
    public bool IsActionPossible(List<Pair<string, bool>> preconditions) {
        foreach (var precondition in preconditions) {
            if (GetStateValue(precondition.first) != precondition.second) {
                return false;
            }
        }
        return true;
    }

    /// A copy the planner can change without touching this world
    public BaseWorldState Copy() {
        var copy = (BaseWorldState) MemberwiseClone();
        copy.m_state = new Dictionary<string, bool>(m_state);
        return copy;
    }
}
