/*
 * Logs a line and deals one default singleDamage hit to the target.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Syungeki : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("神速の一撃が迸る！");
        await args.task.target.singleDamage(args.task, args.ui);
    }

}
