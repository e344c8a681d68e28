/*
 * Logs a line, then adds FourDimentionState, built with the user and this task, to the target; no
 * direct damage.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class FourDimention : MagicScript
{
    public Task task;

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("次元を跨ぎ攻撃する！");

        // ステート定義
        StateData stateData = StateList.getData("FourDimentionState");
        State state = new State(args.task.user, stateData, args.task);
        args.task.target.battleStatus.AddState(state);
    }
}
