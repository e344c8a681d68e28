/*
 * On the third endTask call, deals a zero-factor hit, then takes 50 flat HP for each magic task
 * among the state's own task and the task after it on the timeline, and removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class FourDimentionState : StateScript
{
    private int n = 0;
    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        var st = args.target.battleStatus;
        if (n == 2)
        {
            Debug.Log("よじげんぽけっとぅ！");
            await args.ui.ShowLog("フォーディメンションの遅延効果発動！");
            var target = args.target;
            await target.singleDamage(args.state.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
            int subFactor = 50;
            bool after = false;
            int count = 0;
            // Counting starts at the state's task: with [S, M, X] where M is magic, S counts 1, M
            // counts 2 and costs 50, then the loop stops; if the state's task is not in the
            // timeline, nothing is taken.
            foreach (Task t in args.timeline.tasks)
            {
                if (args.state.task == t)
                {
                    after = true;
                }

                if (after)
                {
                    count++;
                }

                if (after && t.action.type == ActionType.Magic)
                {
                    await args.ui.damage((target, subFactor));
                    target.battleStatus.Hp -= subFactor;
                }
                if (count == 2)
                {
                    break;
                }
            }
            st.RemState(args.state);
        }
        n++;
    }
}
