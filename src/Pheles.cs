/*
 * Shows a log line, then applies single-target damage to the task's target with all extra
 * parameters zero.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Pheles : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("光をも寄せ付けぬ一撃！");
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);
    }
}
