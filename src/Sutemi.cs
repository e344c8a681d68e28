/*
 * Hits the target once, then adds SutemiState to the user, so the state comes only after the hit.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Sutemi : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("捨て身の一撃が炸裂する！");
        await args.task.target.singleDamage(args.task, args.ui);
        // ステート定義
        StateData stateData = StateList.getData("SutemiState");
        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
