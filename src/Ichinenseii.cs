/*
 * Hits the target once, then adds IchinenseiiState to the user, so the state arrives only after
 * this hit.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Ichinenseii : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("感謝の一万回正拳突き!");

        // ステート定義
        StateData stateData = StateList.getData("IchinenseiiState");

        await args.task.target.singleDamage(args.task, args.ui);

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
