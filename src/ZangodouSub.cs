/*
 * Logs a line, then strikes the target once with default singleDamage arguments.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;

class ZangodouSub : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("連続攻撃だ！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
