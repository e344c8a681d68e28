/*
 * Puts SabotageState on the target with the user as its source; it deals no damage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Sabotage : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("敵の能力を破壊する！");
        // ステート定義
        StateData stateData = StateList.getData("SabotageState");
        State state = new State(args.task.user, stateData);
        args.task.target.battleStatus.AddState(state);
    }
}
