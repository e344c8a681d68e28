/*
 * Shows a log line, then deals single-target damage to the task's target with zero extra
 * parameters.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Pain : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("相手に苦痛を与える！");
        await args.task.target.singleDamage(args.task, args.ui, 0,0, 0, 0, ElementType.Nomal);
    }
}
