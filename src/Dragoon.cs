/*
 * Before acting, randomly swaps two timeline slots held by the target team; the attack itself then
 * deals one hit.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

class Dragoon : MagicScript
{
    public override async UniTask beforeExec(ActionArgs args)
    {
        await args.ui.ShowLog("ドラグーンの効果によりタイムラインが書き換えられた！");
        List<int> targetList = new List<int>();
        int position = 0;
        foreach (Task task in args.timeline.tasks)
        {
            if (args.task.targetTeam.isMember(task.user))
            {
                targetList.Add(position);
            }
            position++;
        }

        System.Random rnd = new System.Random();
        // Fewer than two such tasks leaves nothing to exchange.
        if (targetList.Count < 2)
        {
            Debug.Log("敵の行動入れ替えに失敗");
            return;
        }
        int index = rnd.Next(targetList.Count);
        int partner;
        if (targetList.Count == 2)
        {
            partner = ((index + 1) % 2);
        }
        else
        {
            // The offset runs from 1 to count−2 past index, so the partner is never the same slot;
            // with four entries, index 3 and offset 1, entry 0 is picked.
            partner = ((index + 1 + rnd.Next(targetList.Count - 2)) % targetList.Count);
        }

        var a = args.timeline.tasks[targetList[index]];
        var b = args.timeline.tasks[targetList[partner]];
        int tmp1 = a.time;
        int tmp2 = b.time;

        // The two tasks trade places and each takes the other's old time, so every slot keeps its
        // time value.
        args.timeline.tasks[targetList[index]] = b;
        args.timeline.tasks[targetList[index]].time = tmp1;
        args.timeline.tasks[targetList[partner]] = a;
        args.timeline.tasks[targetList[partner]].time = tmp2;
    }

    public override async UniTask exec(ActionArgs args)
    {

        await args.ui.ShowLog("竜騎士の如き一撃が炸裂する！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
