/*
 * A chain of test actions. GetYellow needs nothing and sets Yellow. GetOrange needs Yellow,
 * GetGreen needs Orange, and GetBlue needs Green. WinGame needs all four colours and GameWon
 * false. If these are the other nodes and every colour starts false, GenerateFirstValidSubplan
 * from WinGame follows first unmet preconditions down to GetYellow. It then orders the plan
 * Yellow, Orange, Green, Blue, WinGame. Each fetch action costs its distance to the nearest object
 * with its tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetBlue : BaseGetObject {

    /// <summary>
    /// GetObjectToFetch reads this tag, and the nearest match sets both the walk target and the
    /// cost.
    /// </summary>
    protected override string m_tagToFind {
        get {
            return "Blue";
        }
    }
    
    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
		effects.Add(new Pair<string, bool>(TestWorldState.Blue, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
		preconditions.Add(new Pair<string, bool>(TestWorldState.Green, true));
        return preconditions;
    }
}

public class GetGreen : BaseGetObject {

    protected override string m_tagToFind {
        get {
            return "Green";
        }
    }
    
    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
		effects.Add(new Pair<string, bool>(TestWorldState.Green, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
		preconditions.Add(new Pair<string, bool>(TestWorldState.Orange, true));
        return preconditions;
    }
}

public class GetOrange : BaseGetObject {

    protected override string m_tagToFind {
        get {
            return "Orange";
        }
    }
    
    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
		effects.Add(new Pair<string, bool>(TestWorldState.Orange, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
		preconditions.Add(new Pair<string, bool>(TestWorldState.Yellow, true));
        return preconditions;
    }
}

public class GetYellow : BaseGetObject {

    protected override string m_tagToFind {
        get {
            return "Yellow";
        }
    }
    
    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
		effects.Add(new Pair<string, bool>(TestWorldState.Yellow, true));
        return effects;
    }

    /// <summary>
    /// With no preconditions, GetYellow is where a planned chain ends and is the first action to
    /// run.
    /// </summary>
    protected override List<Pair<string, bool>> InitializePreconditions () {
        return new List<Pair<string, bool>>();
    }
}

public class WinGame : BaseAction {
    
    public override int GetCost() {
        return 1;
    }

    protected override List<Pair<string, bool>> InitializeEffects () {
        var effects = new List<Pair<string, bool>>();
		effects.Add(new Pair<string, bool>(TestWorldState.GameWon, true));
        return effects;
    }

    protected override List<Pair<string, bool>> InitializePreconditions () {
        var preconditions = new List<Pair<string, bool>>();
		preconditions.Add(new Pair<string, bool>(TestWorldState.Blue, true));
		preconditions.Add(new Pair<string, bool>(TestWorldState.Green, true));
		preconditions.Add(new Pair<string, bool>(TestWorldState.Orange, true));
		preconditions.Add(new Pair<string, bool>(TestWorldState.Yellow, true));
		// Requiring GameWon to be false means the action can only be planned while the game is not
		// yet won.
		preconditions.Add(new Pair<string, bool>(TestWorldState.GameWon, false));
        return preconditions;
    }

    protected override void StartAction () {

	}

    protected override void UpdateAction () {
		// The object rises 0.5 units per frame until y reaches 40. From y = 0 that takes 80
		// frames, after which EndAction sets GameWon.
		if (this.transform.position.y < 40)
			this.transform.Translate(0, 0.5f, 0);
		else
			EndAction ();
	}
}
