/*
 * Four enemy spells that pass the user's Matk as the first numeric argument, along with an
 * element, to singleDamage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class EnemyBurnMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の燃焼魔法！");
        // Burn is the only one here that logs solely to the battle log.
        await args.task.target.singleDamage(args.task, args.ui,args.task.user.battleStatus.Matk,0,0,0,ElementType.Burn);
        return;
    }
}

class EnemyClystalMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        // This one and EnemyNomalMagic write only to the debug console, so no battle log line is
        // shown before the hit.
        Debug.Log("敵の結晶魔法をくらぇぇぇ！");
        await args.task.target.singleDamage(args.task, args.ui, args.task.user.battleStatus.Matk, 0, 0, 0, ElementType.Crystal);
        return;
    }
}

class EnemyFlowMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        // Writes to both the console and the battle log before hitting.
        Debug.Log("敵の流動魔法をくらぇぇぇ！");
        await args.ui.ShowLog("敵の流動魔法！");
        await args.task.target.singleDamage(args.task, args.ui, args.task.user.battleStatus.Matk, 0, 0, 0, ElementType.Flow);
        return;
    }
}

class EnemyNomalMagic : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Debug.Log("敵のふつうの魔法をくらぇぇぇ！");
        await args.task.target.singleDamage(args.task, args.ui, args.task.user.battleStatus.Matk, 0, 0, 0, ElementType.Nomal);
        return;
    }
}
