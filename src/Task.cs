/// <summary>
/// One queued action with its user, target and teams; time holds the user's SP when queued and
/// orders the Timeline.
/// </summary>
public class Task
{
    public Action action;
    public Actor user;
    public Actor target;
    public Team targetTeam;
    public Team userTeam;
    public int time;
    public ElementType element;

    public Task(Action action, Actor user, Actor target, Team userTeam, Team targetTeam)
    {
        this.action = action;
        this.user = user;
        this.target = target;
        this.userTeam = userTeam;
        this.targetTeam = targetTeam;
    }
}
