/*
 * Self-targeted: logs a line, then deals one singleDamage hit to the user itself.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class BloodHope : MagicScript
{

    public override TargetType targetType { get { return TargetType.Self; } }


    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("自らを傷つけ気分を向上させる！");
        await args.task.user.singleDamage(args.task, args.ui);
    }
}
