/*
 * Attacks with power equal to the sum of the user's four battle stats, e.g. 10+8+6+4 gives 28,
 * passed to singleDamage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class AssaultArmor : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Actor user = args.task.user;
        int Power = user.battleStatus.Atk + user.battleStatus.Dfn + user.battleStatus.Matk + user.battleStatus.Mdfn;
        Debug.Log($"私の攻撃力は{Power}DEATH！");
        await args.ui.ShowLog("すべての力を爆発させる！");

        await args.task.target.singleDamage(args.task, args.ui, Power);
    }
}
