/*
 * Damages the target by how much time the target's latest earlier task spends beyond its action's
 * cost.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class GattsGiri : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵のSPを力に技を放つ");
        bool isAhead = true;
        int count = 0;
        // 自身の直前にあるターゲット(味方)のタスクの行動消費数を取得
        foreach (Task task in args.timeline.tasks)
        {
            if (args.task == task) { isAhead = false; }
            else if (isAhead)
            {
                if (args.task.target == task.user)
                {
                    // The last match before this task wins; e.g. time 5, cost 3, factor 2 gives
                    // 2*2+1 = 5, and no match leaves power 1.
                    count = task.time - task.action.cost;
                }
            }
        }
        int power = args.task.action.factor * count + 1;
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, power);
    }

}
