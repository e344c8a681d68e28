/*
 * Shares Humanism's before-execution step, swapping two random target-team tasks while each slot
 * keeps its time. Its exec adds a bonus to the damage factor. The bonus is the gap between the
 * current task and the same user's last later task. From it the code subtracts the gap between the
 * last team task and the last opposing task from the current one on, and it clamps the result at
 * zero.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

class Necessita : MagicScript 
{
   
    /// <summary>
    /// 発動前
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override async UniTask beforeExec(ActionArgs args)
    {
        await args.ui.ShowLog("ネチェシタの効果によりタイムラインが書き換えられた！");
        List<int> index = new List<int>(); //行動選択する敵のリスト;
        var count = 0;
        foreach (Task task in args.timeline.tasks) 
        {
            if(args.task.targetTeam.isMember(task.user))
            {
                index.Add(count);
            }

            count++; 
        }

        System.Random rand = new System.Random();
        if (index.Count < 2)
        {
            //対象が1体以下では行動が交換できないので終了
            Debug.Log("敵の行動入れ替えに失敗");
            return;
        }
        int first = rand.Next(index.Count);
        int second;
        if (index.Count == 2)
        {
            second = (first + 1) % 2;
        }
        else
        {
            // Offsets 1 to n - 2 keep second distinct from first.
            second = (first + 1 + rand.Next(index.Count - 2)) % index.Count;
        }

        Task firstTask = args.timeline.tasks[index[first]];
        Task secondTask = args.timeline.tasks[index[second]];

        int firstTime = firstTask.time;
        int secondTime = secondTask.time;

        //行動順を交換
        args.timeline.tasks[index[first]] = secondTask;
        args.timeline.tasks[index[first]].time = firstTime;

        args.timeline.tasks[index[second]] = firstTask;
        args.timeline.tasks[index[second]].time = secondTime;

    }

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("必然の一撃が迸る！");

        /*
        同じ味方が行動する相手行動の時SPとの時間差を算出し時間差の分の補正
         */

        bool flag = false;
        Task old_team_member = null;
        Task old_opposite_team_member = null;
        int add_Damage = 0; //補正の数値
        //味方（敵）が最後に実行した行動と相手（敵）の最後に実行した行動を取出し
        foreach (Task task in args.timeline.tasks)
        {
            if (args.task == task)
            {
                flag = true;
            }
            // The scan includes the current task itself, and later matches overwrite earlier ones,
            // so each variable ends as the last match in the list.
            if (flag && args.task.userTeam.isMember(task.user))
            {
                old_team_member = task;
            }
            if (flag && args.task.targetTeam.isMember(task.user))
            {
                old_opposite_team_member = task;
            }
        }

        // Without a team task the correction is 0; without an opposing task it falls back to the
        // team task's time minus its user's Sp.
        if (old_team_member == null)
        {
            add_Damage = 0;
        }
        else if(old_opposite_team_member == null)
        {
            add_Damage = old_team_member.time - old_team_member.user.battleStatus.Sp;
        }
        else
        {
            add_Damage = old_team_member.time - old_opposite_team_member.time;
        }
        

        //自分がしようとしている行動を取る
        flag = false;
        Task now_task = null;
        int diff_team_member = 0;
        foreach(Task task in args.timeline.tasks)
        {
            // The user check runs before the flag is set, so the current task itself is skipped
            // and now_task ends as the last later task by the same user.
            if(flag && args.task.user == task.user)
            {
                now_task = task;
            }
            if(args.task == task)
            {
                flag = true;
            }
        }

        if(now_task == null)
        {
            diff_team_member = args.task.time - args.task.user.battleStatus.Sp;
        }
        else
        {
            diff_team_member = args.task.time - now_task.time;
        }

        //足し合わせて、
        diff_team_member = diff_team_member - add_Damage;

        //0未満は0にする
        if(diff_team_member < 0)
        {
            diff_team_member = 0;
        }

        //ダメージ計算 
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, args.task.action.factor + diff_team_member, ElementType.Nomal);

    }
}
