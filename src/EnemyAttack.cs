/*
 * Four enemy attacks that each log a line and deal one singleDamage hit, differing only in the
 * element passed.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using System;
using UnityEngine;

class EnemyBurnAttack : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の燃焼攻撃！");
        // All numeric arguments stay zero, so this hit differs from EnemyNomalAttack only by its
        // element.
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Burn);
        return;
    }
}

class EnemyClystalAttack : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の結晶攻撃！");
        // Same shape as the burn attack, with Crystal as the element.
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Crystal);
        return;
    }
}

class EnemyFlowAttack : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の流動攻撃！");
        // Same shape again, with Flow as the element.
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0, ElementType.Flow);
        return;
    }
}

class EnemyNomalAttack : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の攻撃！");
        // The element argument is omitted here, so singleDamage's default for that parameter
        // applies.
        await args.task.target.singleDamage(args.task, args.ui, 0, 0, 0, 0);
        return;
    }
}
