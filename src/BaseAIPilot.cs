using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plans with the BaseAction components on its GameObject and runs the cheapest plan that works
/// toward its goal, one action at a time.
/// </summary>
public class BaseAIPilot : MonoBehaviour {

    public BaseWorldState WorldState { get; set; }
    public BaseGoal Goal { get; set; }
    /// The object holding the Pathfinder that the actions move
    public GameObject MechNavigationAgent { get; set; }

    protected Plan m_currentPlan;
    protected BaseAction m_currentAction;

    protected virtual void Awake() {
        Logger.SetDebug(Logger.AI);
        if (WorldState == null) {
            WorldState = new BaseWorldState();
        }
    }

    protected virtual void Update() {
        if (Goal.IsMetBy(WorldState)) {
            if (m_currentAction != null && m_currentAction.IsActionInEffect) {
                m_currentAction.TerminateAction();
            }
            return;
        }

        if (m_currentPlan == null) {
            m_currentPlan = FindCheapestPlan();
            if (m_currentPlan != null) {
                Logger.Log(string.Format("{0} plans: {1}", name, m_currentPlan), Logger.AI);
                RunAction(m_currentPlan.Actions[0]);
            }
        }
    }

    /// Plans from every action whose effects meet an unmet goal condition; the lowest summed cost
    /// wins, ties going to the earlier component.
    private Plan FindCheapestPlan() {
        var actions = new List<BaseAction>(GetComponents<BaseAction>());
        Plan cheapestPlan = null;
        int lowestCost = int.MaxValue;

        foreach (var action in actions) {
            if (!MeetsUnmetCondition(action)) {
                continue;
            }
            var plan = action.GenerateFirstValidSubplan(Goal, WorldState.Copy(), actions, new HashSet<BaseAction>());
            if (plan == null) {
                continue;
            }
            int cost = 0;
            foreach (var step in plan.Actions) {
                cost += step.GetCost();
            }
            if (cost < lowestCost) {
                cheapestPlan = plan;
                lowestCost = cost;
            }
        }
        return cheapestPlan;
    }

    private bool MeetsUnmetCondition(BaseAction action) {
        foreach (var condition in Goal.Conditions) {
            if (WorldState.GetStateValue(condition.first) != condition.second && action.Effects.Contains(condition)) {
                return true;
            }
        }
        return false;
    }

    private void RunAction(BaseAction action) {
        m_currentAction = action;
        Logger.Log(string.Format("{0} starts {1}", name, action), Logger.AI);
        action.RunAction();
    }

    /// Called by an action that ended: runs the plan's next action, or drops the finished plan
    public void ActionCompleted() {
        if (m_currentPlan == null) {
            return;
        }
        int next = m_currentPlan.Actions.IndexOf(m_currentAction) + 1;
        if (next < m_currentPlan.Actions.Count) {
            RunAction(m_currentPlan.Actions[next]);
        } else {
            m_currentPlan = null;
            m_currentAction = null;
        }
    }

    /// Called by an action that was stopped: the plan is dropped and made anew
    public void ActionTerminated() {
        m_currentPlan = null;
        m_currentAction = null;
    }
}
