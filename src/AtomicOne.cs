/*
 * Adds AtomicOneState, built with the user and this task, to the target, then logs; no damage is
 * dealt here.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class AtomicOne : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        // ステート定義
        StateData stateData = StateList.getData("AtomicOneState");
        State state = new State(args.task.user, stateData, args.task);
        args.task.target.battleStatus.AddState(state);

        await args.ui.ShowLog("全てを滅ぼす最強の一撃！");
    }
}
