/*
 * A planner action with cost 1, no preconditions, and effects that set PlayerIsDead true and
 * InDanger false. Its start and update steps are empty, so nothing in it ends the action.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeleeAndDodgeAction : BaseAction {
    
    public override int GetCost() {
        return 1;
    }
    
    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
        effects.Add(new Pair<string, bool>(MechWorldState.PlayerIsDead, true));
        effects.Add(new Pair<string, bool>(MechWorldState.InDanger, false));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        return new List<Pair<string, bool>>();
    }

    protected override void StartAction () {

    }

    protected override void UpdateAction () {

    }
}
