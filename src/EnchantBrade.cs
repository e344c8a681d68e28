/*
 * Scales damage by the user's state count plus one: factor 5 with two states passes 15, and no
 * states passes just the factor.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnchantBrade : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("状態異常を力に技を放つ！");
        int count = 1 + args.task.user.battleStatus.states.Count;
        int power = args.task.action.factor * count;
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, power);

        return;
    }

}
