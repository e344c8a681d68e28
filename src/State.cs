/*
 * A live status effect on an actor. It keeps the name and help from its StateData and forwards
 * turn, task and damage hooks to that data's script.
 */
using Cysharp.Threading.Tasks;

public class State
{
    public Actor user;
    public Task task;

    public State(Actor user, StateData data, Task task = null)
    {
        name = data.name;
        help = data.help;
        script = data.script;
        this.user = user;
        this.task = task;
    }

    public string name { get; }
    public string help { get; }
    private StateScript script { get; }

    public async UniTask endTurn(StateArgs args)
    {
        // Turn and task hooks are skipped for a target with no HP; the damage hooks always run.
        if (args.target.battleStatus.Hp > 0)
        {
            await script.endTurn(args);
        }
    }

    public async UniTask endTask(StateArgs args)
    {
        if (args.target.battleStatus.Hp > 0)
        {
            await script.endTask(args);
        }
    }

    public async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        // Returns the script's result, which Actor.damage passes on to the next state.
        return await script.OnDealDamage(state, target, task, ui, damage);
    }

    public async UniTask<int> OnReciveDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        return await script.OnReciveDamage(state, target, task, ui, damage);
    }
}
