/*
 * Base for state behaviour assets. Each hook does nothing by default, and the damage hooks return
 * the number unchanged, so a subclass overrides only the hooks it needs.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public abstract class StateScript : ScriptableObject
{
    public virtual async UniTask endTurn(StateArgs args)
    {
        await UniTask.CompletedTask;
    }

    public virtual async UniTask endTask(StateArgs args)
    {
        await UniTask.CompletedTask;
    }

    public virtual async UniTask<int> OnDealDamage(State state, Actor stateTarget, Task task, UI ui, int damage)
    {
        await UniTask.CompletedTask;
        return damage;
    }

    public virtual async UniTask<int> OnReciveDamage(State state, Actor stateTarget, Task task, UI ui, int damage)
    {
        await UniTask.CompletedTask;
        return damage;
    }
}
