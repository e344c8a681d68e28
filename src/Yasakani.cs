/*
 * Like Pinaka, moves the caster's task one slot earlier before it runs, with each slot keeping its
 * time. Its exec deals single-target damage and only then adds the YasakaniState state to the
 * user.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Yasakani : MagicScript
{
    public override async UniTask beforeExec(ActionArgs args)
    {
        var count = 0;
        foreach (Task task in args.timeline.tasks.ToArray())
        {
            if (args.task == task)
            {
                if (count > 0)
                {
                    var time = args.timeline.tasks[count - 1].time;
                    args.timeline.tasks[count] = args.timeline.tasks[count - 1];
                    // The caster's old time is copied to the moved task before the caster's own
                    // time is overwritten below, so the two tasks trade slots and each slot keeps
                    // its time.
                    args.timeline.tasks[count].time = args.task.time;
                    args.timeline.tasks[count - 1] = args.task;
                    args.timeline.tasks[count - 1].time = time;
                    break;
                }
            }
            count++;
        }
        await args.ui.ShowLog("先手必勝！ヤサカニの効果によりタイムラインが書き換えられた！");
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("神器の力を再現する！");
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
        //終了時に状態異常を付与する。
        var data = StateList.getData("YasakaniState");
        State state = new State(args.task.user,data);
        args.task.user.battleStatus.AddState(state);

    }
}
