/*
 * Checks a container that maps each enum state to a slot index and runs that state's routine on
 * update. rno is a step counter that the routines advance and set resets.
 */
using System.Collections.Generic;
using app;
using Xunit;

public class RoutineTests : SceneTest {
    enum State { Idle, Walk, Jump }

    readonly RoutineContainer<State> routines = new RoutineContainer<State>(3, s => (int)s);

    [Fact]
    public void updateRunsTheCurrentStatesRoutineAndSetRestartsItsStep() {
        var log = new List<string>();
        routines.add(State.Idle, () => log.Add("idle " + routines.rno++));
        routines.add(State.Walk, () => log.Add("walk " + routines.rno++));
        routines.set(State.Idle);
        routines.update();
        routines.update();
        routines.set(State.Walk);
        routines.update();
        // set on a new state restarts rno at 0, so Walk logs step 0 after Idle had reached 1.
        Assert.Equal(new[] { "idle 0", "idle 1", "walk 0" }, log);
        Assert.Equal(State.Walk, routines.current);
    }

    [Fact]
    public void aStateWithNoRoutineLogsInsteadOfThrowing() {
        routines.set(State.Jump);
        // Jump has no routine, so update logs its name and slot index 2 instead of throwing.
        Assert.Contains("Undefined routine Jump/2", logOf(routines.update));
    }
}
