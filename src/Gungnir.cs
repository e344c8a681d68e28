/*
 * Hits all enemies through multiDamage, after beforeExec moves this task one slot earlier in the
 * timeline.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Gungnir : MagicScript
{
    public override TargetType targetType { get { return TargetType.AllEnemies; } }

    public override async UniTask beforeExec(ActionArgs args)
    {
        int index = 0;
        // Iterates a copy so the writes to the list inside the loop do not break enumeration; a
        // task already first stays in place.
        foreach (Task task in args.timeline.tasks.ToArray())
        {
            if (args.task == task && index > 0)
            {
                // e.g. X, Y, self becomes X, self, Y.
                var time = args.timeline.tasks[index - 1].time;
                args.timeline.tasks[index] = args.timeline.tasks[index - 1];
                args.timeline.tasks[index].time = args.task.time;
                args.timeline.tasks[index - 1] = args.task;
                args.timeline.tasks[index - 1].time = time;
                break;
            }
            index++;
        }
        await args.ui.ShowLog("先手必勝！グングニルの効果によりタイムラインが書き換えられた！");
    }
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("神の裁きが今ここに！");
        await args.task.targetTeam.multiDamage(args.task, args.ui);
    }
}
