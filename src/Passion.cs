/*
 * Shows a log line, then deals single-target damage to the current task's target with zero extras.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Passion : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("苦難を受け入れ一撃を放つ！");
        await args.task.target.singleDamage(args.task, args.ui, 0,0, 0, 0, ElementType.Nomal);
    }
}
