/*
 * Puts ChuState on the user and logs a line; it deals no damage itself and overrides Chu to true.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class ChuDance : AttackScript
{
    public override bool Chu => true;


    public override async UniTask exec(ActionArgs args)
    {
        StateData stateData = StateList.getData("ChuState");
        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state); 

        await args.ui.ShowLog("敵を巻き込み踊り出す！");

        return;
    }
}
