/*
 * Logs a line and hits the target once, passing 1 as the second numeric argument.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using Random = System.Random;

class Yuisen : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {

        var target = args.task.target;

        await args.ui.ShowLog("敵の防御を無視して攻撃する！");
        await target.singleDamage(args.task, args.ui, 0, 1, 0, 0);
    }

}
