/*
 * Puts DualProtectState on the user, then writes two log lines, the second naming the user; no
 * damage is dealt.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DualProtect : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        // ステート定義
        StateData stateData = StateList.getData("DualProtectState");
        State userState = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(userState);

        await args.ui.ShowLog("防御の構えをとる！");
        await args.ui.ShowLog($"{args.task.user.name} に2回分のダメージ軽減状態が付与された！");
    }
}
