/*
 * Counter stance: exec only logs, while OnSousai hits back each opposing move that lands at the
 * same time.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Konoha : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("カウンターの構えだ！");
    }

    public override async UniTask OnSousai(ActionArgs args)
    {
        await args.ui.ShowLog("遠慮はいらんぞ！");

        foreach (Task task in args.timeline.tasks)
        {
            // Reflects opposing-team tasks at this time that target this user as an Enemy move, or
            // any AllEnemies move on its whole team.
            if (task.time == args.task.time // タイミングが一緒かどうか
            && task.userTeam != args.task.userTeam
             )
            {
                if ((task.action.targetType == TargetType.Enemy && task.target == args.task.user) || task.action.targetType == TargetType.AllEnemies)
                {
                    Debug.Log($"{task.user.name} の {task.action.name} が跳ね返された！");
                    await args.ui.ShowLog($"{task.user.name} の {task.action.name} が跳ね返された！");
                    // The attacker's own task is passed, and this action's factor is the last
                    // value.
                    await task.user.singleDamage(task, args.ui, 0, 0, 0, args.task.action.factor);
                }
            }
        }
    }
}
