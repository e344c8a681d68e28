/*
 * Same pre-turn swap as Dragoon: two timeline slots held by the target team are exchanged at
 * random, then one hit lands.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

class Dynamo : MagicScript
{
        public override async UniTask beforeExec(ActionArgs args)
    {
        await args.ui.ShowLog("ダイナモの効果によりタイムラインが書き換えられた！");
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
        // With under two target-team tasks the swap is skipped and the timeline is left as it is.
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
            // Partner is index plus 1 to count−2, wrapped by the count; e.g. count 4, index 2,
            // offset 2 gives (2+2)%4 = 0.
            partner = ((index + 1 + rnd.Next(targetList.Count - 2)) % targetList.Count);
        }

        var a = args.timeline.tasks[targetList[index]];
        var b = args.timeline.tasks[targetList[partner]];
        int tmp1 = a.time;
        int tmp2 = b.time;

        // Tasks exchange positions while each position keeps its earlier time, since every task
        // takes the other's saved time.
        args.timeline.tasks[targetList[index]] = b;
        args.timeline.tasks[targetList[index]].time = tmp1;
        args.timeline.tasks[targetList[partner]] = a;
        args.timeline.tasks[targetList[partner]].time = tmp2;
    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の時間を動かし力に変える！");


        await args.task.target.singleDamage(args.task, args.ui);
    }
}
