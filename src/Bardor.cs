/*
 * Damages the target using a quarter of the user's current HP, rounded down by integer division,
 * e.g. 103 HP gives 25.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Bardor : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log($"残りHPの1/4を威力に変換！{args.task.user.battleStatus.Hp / 4}");
        await args.ui.ShowLog("体力を威力に技を放つ！");
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, args.task.user.battleStatus.Hp / 4);
    }
}
