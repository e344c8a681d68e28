/*
 * Logs a line, then deals one default singleDamage hit to the target.
 */
using Cysharp.Threading.Tasks;

class Banana : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("バナナ！");
        await args.task.target.singleDamage(args.task, args.ui);
    }

}
