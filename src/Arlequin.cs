/*
 * Logs a line and hits the target once with default singleDamage arguments.
 */
using Cysharp.Threading.Tasks;

class Arlequin : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("自らをも飲み込む強欲の一撃！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
