/*
 * Multiplies damage by 1.2 for the 一念誠意 action, truncated so 55 becomes 66; damage from any other
 * action passes unchanged and ends the state.
 */
using Cysharp.Threading.Tasks;

class IchinenseiiState : StateScript
{
    public override async UniTask<int> OnDealDamage(State state, Actor target, Task task, UI ui, int damage)
    {
        await new UniTask();
        if (task.action.name == "一念誠意")
        {
            await ui.ShowLog("正拳突きのルーティーン！");
            await ui.ShowLog("ダメージ1.2倍！");

            return (int)(damage * 1.2);
        }
        else
        {
            target.battleStatus.RemState(state);
        }
        return damage;
    }
}
