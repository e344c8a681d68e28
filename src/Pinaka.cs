/*
 * Moves the caster's task one slot earlier before it runs, swapping with the preceding task while
 * each slot keeps its time, then deals single-target damage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Pinaka : MagicScript
{
    public override async UniTask beforeExec(ActionArgs args)
    {
        var count = 0;
        // Looping over a snapshot keeps the writes to tasks from affecting the enumeration; a task
        // already at index 0 stays where it is.
        foreach(Task task in args.timeline.tasks.ToArray())
        {
            if(args.task == task)
            {
                if(count > 0)
                {
                    var time = args.timeline.tasks[count - 1].time;
                    args.timeline.tasks[count] = args.timeline.tasks[count - 1];
                    // args.task.time is read here before the lines below overwrite it, so the
                    // moved task takes the later slot's time; e.g. P at 5 and the caster at 7
                    // become caster at 5 and P at 7.
                    args.timeline.tasks[count].time = args.task.time;
                    args.timeline.tasks[count - 1] = args.task;
                    args.timeline.tasks[count - 1].time = time;
                    break;
                }
            }
            count++;
        }
        await args.ui.ShowLog("先手必勝！ピナーカの効果によりタイムラインが書き換えられた！");
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("シヴァの一撃が巻き起こる！");
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
    }
}
