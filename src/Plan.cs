using System.Collections.Generic;

/// <summary>
/// An ordered list of actions that the pilot runs one after another.
/// </summary>
public class Plan {

    private List<BaseAction> m_actions;

    public Plan(List<BaseAction> actions) {
        m_actions = actions;
    }

    public List<BaseAction> Actions {
        get {
            return m_actions;
        }
    }

    public void AddActionToPlan(BaseAction action) {
        m_actions.Add(action);
    }

    public override string ToString() {
        return string.Join(", ", m_actions);
    }
}
