using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base for every planner action. A subclass supplies preconditions, effects, cost and per-frame
/// behaviour, and the pilot on the same GameObject drives it through RunAction, TerminateAction and
/// the ActionCompleted callback.
/// </summary>
public abstract class BaseAction : MonoBehaviour {

    private List<Pair<string, bool>> m_preconditions = new List<Pair<string, bool>>();
    private List<Pair<string, bool>> m_effects = new List<Pair<string, bool>>();

    /// <summary>
    /// Calls the abstract initializers from the constructor, so subclass overrides must not rely on
    /// their own fields or on Start having run; they only build constant lists.
    /// </summary>
    public BaseAction() {
        m_preconditions = InitializePreconditions ();
        m_effects = InitializeEffects ();
    }

    //Are we currently performing this action?
    protected bool m_isActionInEffect;

    /// Returns empty list if no precondition exists
    protected abstract List<Pair<string, bool>> InitializePreconditions ();

    /// Returns empty list if no effect exists
    protected abstract List<Pair<string, bool>> InitializeEffects ();

    /// Method to run once on a new action run
    protected abstract void StartAction ();
    /// Method to run on every Update
    protected abstract void UpdateAction ();
    
    /// The cost of performing this action. This value is used when calculating a plan for GOAP.
    public abstract int GetCost ();
    
    public List<Pair<string, bool>> Preconditions {
        get {
            return m_preconditions;
        }
    }

    public List<Pair<string, bool>> Effects {
        get {
            return m_effects;
        }
    }

    public Dictionary<string, List<BaseAction>> ChildNodes { get; set; }

    private BaseWorldState m_worldState {
        get {
            // Looked up on every access, so a BaseAIPilot component must sit on the same
            // GameObject before any action runs or ends.
            return GetComponent<BaseAIPilot>().WorldState;
        }
    }

    public bool IsActionInEffect {
        get {
            return m_isActionInEffect;
        }
    }

    //Actual implementation of the action is ran here
    void Update() {
        if (m_isActionInEffect) {
            UpdateAction();
        }
    }
    
    /// <summary>
    /// Starts performing an action, does a sanity check 
    /// </summary>
    public void RunAction() {
        // A failed precondition is only logged; the action still starts afterwards.
        if (!m_worldState.IsActionPossible(Preconditions)) {
            print(string.Format("GOAP-ERROR: Action {0} is trying to run, but the preconditions are not met", this.GetType().Name));
        }
        m_isActionInEffect = true;
        StartAction();
    }

    public void TerminateAction() {
        m_isActionInEffect = false;
        // Unlike EndAction, termination applies no effects to the world state.
        GetComponent<BaseAIPilot>().ActionTerminated();
    }

    /// <summary>
    /// Ends performing an action and modifies the provided world state based on their effects
    /// </summary>
    protected virtual void EndAction() {
        m_isActionInEffect = false;
        // Effects are written before the pilot is told of completion, so the pilot already sees
        // the updated world state when it picks the next step.
        foreach (var effect in Effects) {
            m_worldState.SetStateValue(effect.first, effect.second);
        }
        GetComponent<BaseAIPilot>().ActionCompleted();
    }

	//Returns the full action name
	public override string ToString ()
	{
		return string.Format("{0}", this.GetType().Name);
	}

    /// <summary>
    /// Returns a potential solution to reach the goal and if the world doesn't meet preconditions, find actions to meet them or return null if there aren't any
    /// </summary>
    /// <remarks>This does not take into account other potential solutions. The first solution found will be returned, regardless if there is a better solution.</remarks>
    public Plan GenerateFirstValidSubplan(
        BaseGoal goal,
        BaseWorldState currentWorld,
        List<BaseAction> otherNodes,
        HashSet<BaseAction> usedNodes) {

        // Start with this action in the plan
        var plan = new Plan(new List<BaseAction> { this });

        // Updates the current state of the world to include the effects an action has
        System.Action<List<Pair<string, bool>>> changeCurrentWorldState = (effects) => {
            foreach (var effect in effects) {
                currentWorld.SetStateValue(effect.first, effect.second);
            }
        };
        
        // Find all unmet preconditions of the action
        System.Func<BaseAction, List<Pair<string, bool>>> getUnmetPreconditions = (baseAction) => {
            var unmetPreconditions = new List<Pair<string, bool>>();
            foreach (var precondition in baseAction.Preconditions) {
                if (currentWorld.GetStateValue(precondition.first) != precondition.second) {
                    unmetPreconditions.Add(precondition);
                }
            }
            return unmetPreconditions;
        };

        // Find and return one action that meets the provided precondition
        System.Func<Pair<string, bool>, BaseAction> findActionMeetingPrecondition = (precondition) => {
            // Returns null both when the precondition already holds and when nothing can meet it;
            // the caller only asks for unmet ones, so null there means failure.
            if (currentWorld.GetStateValue(precondition.first) == precondition.second) {
                return null;
            }

            // Takes the first action in list order whose effect matches, not the cheapest, and
            // never checks or fills usedNodes.
            foreach (var node in otherNodes) {
                foreach (var effect in node.Effects) {
                    if (effect.first == precondition.first && effect.second == precondition.second) {
                        return node;
                    }
                }
            }

            return null;
        };

        // Do a dynamic recursion
        var stack = new Stack<BaseAction>();
        stack.Push(this);
        while (stack.Count > 0) {
            var currentAction = stack.Pop();
            var unmetPreconditions = getUnmetPreconditions(currentAction);
            // Only the first unmet precondition is resolved per pass; the action is pushed back so
            // its remaining preconditions are checked again against the updated world.
            if (unmetPreconditions.Count > 0) {
                var firstUnmetPrecondition = unmetPreconditions.First();
                var actionMeetingPrecondition = findActionMeetingPrecondition(firstUnmetPrecondition);

                if (actionMeetingPrecondition == null) {
                    // A precondition is missing, this action can't be performed
                    return null;
                }
                // Pushed after currentAction so it pops first: the provider joins the plan, and
                // applies its effects, before currentAction is examined again.
                stack.Push(currentAction);
                stack.Push(actionMeetingPrecondition);
            } else {
                plan.AddActionToPlan(currentAction);
                changeCurrentWorldState(currentAction.Effects);
            }
        }

        // Move this action to the end of the plan
        var actionsInPlan = plan.Actions;
        // Removes every copy of this action and appends one at the end. For WinGame: Yellow met,
        // Orange met, Green met, Blue met, WinGame ends last.
        actionsInPlan.RemoveAll(action => action == this);
        actionsInPlan.Add(this);

        return new Plan(actionsInPlan);
    }

    /// Adds this action to the current plan and calls its children for more steps (if needed)
    public Plan GenerateSubplan(Plan currentPlan,
        BaseGoal goal,
        BaseWorldState currentWorld,
        List<BaseAction> otherNodes,
        HashSet<BaseAction> usedNodes) {

        // Add this action to the plan (without preconditions)
        currentPlan.AddActionToPlan(this);
        return currentPlan;
    }
}
