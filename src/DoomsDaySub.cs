/*
 * Logs a line and hits the target once; DoomsDay places this action on the user's tasks.
 */
using Cysharp.Threading.Tasks;

class DoomsDaySub : MagicScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("終末が動き出す！");
        await args.task.target.singleDamage(args.task, args.ui);
    }
}
