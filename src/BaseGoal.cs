using System.Collections.Generic;

/// <summary>
/// The conditions a pilot wants the world to meet.
/// </summary>
public class BaseGoal {

    private List<Pair<string, bool>> m_conditions;

    public BaseGoal(params Pair<string, bool>[] conditions) {
        m_conditions = new List<Pair<string, bool>>(conditions);
    }

    public List<Pair<string, bool>> Conditions {
        get {
            return m_conditions;
        }
    }

    public bool IsMetBy(BaseWorldState world) {
        return world.IsActionPossible(m_conditions);
    }
}
