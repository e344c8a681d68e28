/*
 * Logs a line, then puts DeathDanceState on both the user and the target, with the user as source
 * for both.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

class DanceOfDeath : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("死の呪いがすべてを蝕む！");
        // ステート定義
        StateData stateData = StateList.getData("DeathDanceState");
        State userState = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(userState);

        // A separate State instance is built for the target instead of sharing userState.
        State targetState = new State(args.task.user, stateData);
        args.task.target.battleStatus.AddState(targetState);
    }


}
