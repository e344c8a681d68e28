/*
 * Targets the user itself: deals one singleDamage hit to the user, then adds LastOfferingState to
 * them.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class LastOffering : AttackScript
{
    public override TargetType targetType { get { return TargetType.Self; } }
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("HPを神に捧げて力をアップ！");
        await args.task.user.singleDamage(args.task, args.ui);

        // ステート定義
        StateData stateData = StateList.getData("LastOfferingState");

        // Added after the hit, so the state is not yet present while that damage resolves.
        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
