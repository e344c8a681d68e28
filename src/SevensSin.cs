/*
 * Shows a log line, then deals single-target damage to the task's target with no extra parameters.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class SevensSin : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("魔力を元に大罪を引き起こす！");
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
    }
}
