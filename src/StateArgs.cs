/// <summary>
/// Bundle handed to state hooks: the state, the actor it sits on, the turn's timeline and the UI.
/// </summary>
public class StateArgs
{
    public UI ui;
    public Actor target;
    public State state;
    public Timeline timeline;

    public StateArgs(State state, Actor target, Timeline timeline, UI ui)
    {
        this.state = state;
        this.timeline = timeline;
        this.ui = ui;
        this.target = target;
    }
}
