/*
 * Deals a fixed 40 damage, showing it in the UI before subtracting it from Hp directly instead of
 * through singleDamage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class ModeShrug : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("安定した一撃が迸る！");
        var target=args.task.target;
        await args.ui.damage( (target, 40) );
        target.battleStatus.Hp -= 40;
    }
}
