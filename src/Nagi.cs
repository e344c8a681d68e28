/*
 * Targets all enemies, logging once and dealing damage through multiDamage on the target team.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Nagi : AttackScript
{
    public override TargetType targetType { get { return TargetType.AllEnemies; } }


    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("全てを薙ぎ払う一撃!");
        await args.task.targetTeam.multiDamage(args.task, args.ui);
    }
}
