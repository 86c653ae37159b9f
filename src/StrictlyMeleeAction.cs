/*
 * A planner action with cost 1, no preconditions, and a single effect setting PlayerIsDead true.
 * Its start and update steps are empty, so it never ends itself or writes its effect on its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrictlyMeleeAction : BaseAction {
    
    public override int GetCost() {
        return 1;
    }

    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
        effects.Add(new Pair<string, bool>(MechWorldState.PlayerIsDead, true));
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
