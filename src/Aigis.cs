/*
 * Self-targeted: beforeExec moves the user's task one slot earlier in the timeline, and exec adds
 * AigisState to the user.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Aigis : MagicScript
{
    public override TargetType targetType { get { return TargetType.Self; } }

    public override async UniTask beforeExec(ActionArgs args)
    {
        int index = 0;
        // Walks a snapshot array so writing into the list during the loop does not disturb
        // enumeration.
        foreach (Task task in args.timeline.tasks.ToArray())
        {
            if (args.task == task && index > 0)
            {
                // Swaps with the preceding entry, e.g. A, B, self becomes A, self, B; a task
                // already first stays in place.
                var time = args.timeline.tasks[index - 1].time;
                args.timeline.tasks[index] = args.timeline.tasks[index - 1];
                args.timeline.tasks[index].time = args.task.time;
                args.timeline.tasks[index - 1] = args.task;
                args.timeline.tasks[index - 1].time = time;
                break;
            }
            index++;
        }
        await args.ui.ShowLog("先手必勝！アイギスの効果によりタイムラインが書き換えられた！");
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("バリア展開する！");

        // ステート定義
        StateData stateData = StateList.getData("AigisState");

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
