/*
 * Ends a combo: damage dealt by any action not named Comb00 removes this state and logs the break,
 * while the damage value always passes through unchanged.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Comb00State : StateScript
{
    public override async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        if (task.action.name != "Comb00")
        {
            target.battleStatus.RemState(state);
            await ui.ShowLog("コンボが切れた！");
        }
        return damage;
    }
}
