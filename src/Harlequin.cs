/*
 * Logs a line and deals a single hit to the target with default arguments.
 */
using Cysharp.Threading.Tasks;

class Harlequin : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("ふざけた一撃？！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
