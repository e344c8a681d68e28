/*
 * A magic script with two stages. Before execution it swaps two randomly chosen target-team tasks
 * in the timeline while each slot keeps its time. On execution it scans from the current task
 * onward and takes the first task of each target-team user. It sums each such task's time minus
 * that user's Sp. It deals damage only if the current task's time gap is at least that sum.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行動入れ替え
/// </summary>
class Humanism : MagicScript
{
    /// <summary>
    /// 行動前に発動
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override async UniTask beforeExec(ActionArgs args)
    {
        await args.ui.ShowLog("ヒューマニズムの効果によりタイムラインが書き換えられた！");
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
        // With n candidates, first may be any of them; for n above 2 the offset runs from 1 to n -
        // 2, so second never equals first, e.g. n 4 and first 3 gives second 0 or 1.
        int first = rand.Next(index.Count);
        int second;
        if (index.Count == 2)
        {
            second = (first + 1) % 2;
        }
        else
        {
            second = (first + 1 + rand.Next(index.Count - 2)) % index.Count;
        }

        Task firstTask = args.timeline.tasks[index[first]];
        Task secondTask = args.timeline.tasks[index[second]];

        // Times are read before the swap because each time lives on its Task object. After the
        // swap each slot keeps its old time, e.g. X at time 10 and Y at 20 become Y at 10 and X at
        // 20.
        int firstTime = firstTask.time;
        int secondTime = secondTask.time;

        //行動順を交換
        args.timeline.tasks[index[first]] = secondTask;
        args.timeline.tasks[index[first]].time = firstTime;

        args.timeline.tasks[index[second]] = firstTask;
        args.timeline.tasks[index[second]].time = secondTime;

    }

    private bool isInTasks(List<Task> tasks, Actor user)
    {
        foreach (Task task in tasks)
        {
            if (task.user == user)
            {
                return true;
            }
        }
        return false;
    }
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("人間性を胸に魔法を放つ！");

        bool flag = false;
        List<Task> tasks_old_team_members = new List<Task>();
        int total_time = 0;
        //味方（敵）が最後に実行した行動を取出し
        foreach(Task task in args.timeline.tasks)
        {
            if(args.task == task)
            {
                flag = true;
            }
            // Tasks from the current one onward are scanned in list order, and only the first task
            // seen for each target-team user is kept.
            if(flag && args.task.targetTeam.isMember(task.user) && !isInTasks(tasks_old_team_members, task.user))
            {
                tasks_old_team_members.Add(task);
            }
        }

        //取り出した遅い行動の合計を算出
        foreach(Task task in tasks_old_team_members)
        {
            total_time += task.time - task.user.battleStatus.Sp;
        }

        //自分がしようとしている行動
        flag = false;
        Task task_done = null;
        int time_diff = 0;
        foreach(Task task in args.timeline.tasks)
        {
            if(args.task == task)
            {
                flag = true;
            }
            // Later matches overwrite task_done, so it ends as the last task after the current one
            // that belongs to the same user.
            if(flag && task != args.task && task.user == args.task.user)
            {
                task_done = task;
            }
        }
        if(task_done == null)
        {
            time_diff = args.task.time - args.task.user.battleStatus.Sp;
        }
        else
        {
            time_diff = args.task.time - task_done.time;
        }

        //時間差がタイムラインの合計値より大きかった場合、ダメージ計算に移行
        if (time_diff < total_time)
        {
            return;
        }
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
    }

}
