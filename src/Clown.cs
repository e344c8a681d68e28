/*
 * Logs a line and deals one singleDamage hit to the chosen target.
 */
using Cysharp.Threading.Tasks;

class Clown : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("自らの悲しみを胸に周囲を笑わせる！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
