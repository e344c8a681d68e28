/*
 * Damages the target in proportion to the HP the user has already lost.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

class BerserkZone : AttackScript
{
    public override TargetType targetType { get { return TargetType.Enemy; } }

    public override async UniTask exec(ActionArgs args)
    {
        var target = args.task.target;
        int factor =(args.task.user.battleStatus.MaxHp - args.task.user.battleStatus.Hp) / 7;
        if (factor < 0)
        {
            factor = 0;
        }

        await args.ui.ShowLog("受けたダメージを力に技を放つ！");
        // The +1 keeps the value at least 1 even at full health; e.g. 100 max and 30 current gives
        // 70/7+1 = 11.
        await target.singleDamage(args.task, args.ui, 0, 0, 0, factor+1);
    }

}
