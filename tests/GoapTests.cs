/*
 * Checks the planner on the GoapTest scene. One test runs the actor frame by frame until its world
 * state reports GameWon, recording the order in which the colour facts first turn true. The other
 * calls GenerateFirstValidSubplan directly with hand-built world states and action lists, to see
 * how providing actions are chained ahead of the one asked for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GoapTests : GameTest
{
    [Fact]
    public void TheActorFetchesTheColoursInOrderThenWins()
    {
        Load("GoapTest");
        GameObject actor = Named("Actor");
        BaseWorldState world = null;
        string[] facts = { TestWorldState.Yellow, TestWorldState.Orange, TestWorldState.Green, TestWorldState.Blue };
        var order = new List<string>();
        for (int frame = 0; world == null || !world.GetStateValue(TestWorldState.GameWon); frame++)
        {
            Assert.True(frame < 3000, "GameWon is never reached");
            Engine.Frame();
            world = actor.GetComponent<BaseAIPilot>().WorldState;
            foreach (string fact in facts)
            {
                if (world.GetStateValue(fact) && !order.Contains(fact))
                {
                    order.Add(fact);
                    // Each fact string is also the name of the scene object to reach, so the actor
                    // must be within 1.5 units of that object when the fact first turns true.
                    Assert.True(Vector3.Distance(actor.transform.position, Named(fact).transform.position) <= 1.5f);
                }
            }
        }
        Assert.Equal(facts, order);
        // Precision 1 rounds both values to one decimal, so heights from about 39.95 to 40.05
        // pass.
        Assert.Equal(40f, actor.transform.position.y, 1);
    }

    [Fact]
    public void SubplansResolveProvidersFirstAndFailWithoutOne()
    {
        Load("GoapTest");
        Engine.Frame();
        GameObject actor = Named("Actor");
        List<BaseAction> actions = actor.GetComponents<BaseAction>().ToList();
        BaseGoal goal = actor.GetComponent<BaseAIPilot>().Goal;

        Plan fromBlue = actor.GetComponent<GetBlue>().GenerateFirstValidSubplan(goal, new BaseWorldState(), actions, new HashSet<BaseAction>());
        Assert.Equal(new[] { "GetYellow", "GetOrange", "GetGreen", "GetBlue" }, fromBlue.Actions.Select(a => a.ToString()));
        Plan fromWin = actor.GetComponent<WinGame>().GenerateFirstValidSubplan(goal, new BaseWorldState(), actions, new HashSet<BaseAction>());
        Assert.Equal(new[] { "GetYellow", "GetOrange", "GetGreen", "GetBlue", "WinGame" }, fromWin.Actions.Select(a => a.ToString()));

        actions.Remove(actor.GetComponent<GetYellow>());
        // Without GetYellow nothing provides the first colour, so the whole chain fails and the
        // call returns null.
        Assert.Null(actor.GetComponent<WinGame>().GenerateFirstValidSubplan(goal, new BaseWorldState(), actions, new HashSet<BaseAction>()));

        BaseWorldState world = new BaseWorldState();
        world.SetStateValue(TestWorldState.Yellow, true);
        // With Yellow already true, the chain for GetGreen starts at GetOrange rather than
        // GetYellow.
        Plan fromGreen = actor.GetComponent<GetGreen>().GenerateFirstValidSubplan(goal, world, actions, new HashSet<BaseAction>());
        Assert.Equal(new[] { "GetOrange", "GetGreen" }, fromGreen.Actions.Select(a => a.ToString()));
    }
}
