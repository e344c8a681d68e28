/*
 * Logs a line and adds SpiderNetState to the user; no damage or timeline change.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;


class SpiderNet : AttackScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("短所を長所に変える！");
        // ステート定義
        StateData stateData = StateList.getData("SpiderNetState");
        State userState = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(userState);
    }

}
