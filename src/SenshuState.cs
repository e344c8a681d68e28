/*
 * At turn end deals one fixed hit whose factor is the action's factor times 1.5 for each
 * consecutive task by the same user, starting with the state's task, then removes the state.
 */
using Cysharp.Threading.Tasks;

class SenshuState : StateScript
{
    public override async UniTask endTurn(StateArgs args)
    {
        float factor = args.state.task.action.factor;

        bool after = false;

        // Factor 10 with [S, next task by the same user, then another user's task] gives 10 × 1.5
        // × 1.5 = 22.5, cast to 22.
        foreach (Task focus in args.timeline.tasks)
        {
            if (focus == args.state.task)
            {
                after = true;
            }

            if (after && focus.user == args.state.user)
            {
                factor *= 1.5f;
            }

            if (after && focus.user != args.state.user)
            {
                break;
            }
        }

        UnityEngine.Debug.Log("ターンの最後の固定だめーじをくらぇぇぇ");
        await args.ui.ShowLog("ターンの最後のだめーじをくらぇぇぇ");

        var target = args.target;

        await target.singleDamage(args.state.task, args.ui, 0, 0, 0, (int)factor, ElementType.Nomal);
        target.battleStatus.RemState(args.state);
    }
}
