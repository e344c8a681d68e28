/*
 * Adds another Comb00State to the user on each use, then scales damage by how many such states the
 * user holds.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Comb00 : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        Actor target = args.task.target;

        // ステート定義
        StateData stateData = StateList.getData("Comb00State");
        State state = new State(args.task.user, stateData);

        args.task.user.battleStatus.AddState(state);

        int count = 0;
        foreach (State obj in args.task.user.battleStatus.states)
        {
            if (obj.name == "Comb00State")
            {
                count++;
            }
        }
        Debug.Log($"{count}コンボだどん!");

        await args.ui.ShowLog("連続してコンボを繫ぐ！");
        // Counting runs after AddState, so with three matching entries and factor 10 the value
        // passed is 30.
        await target.singleDamage(args.task, args.ui, 0, 0, 0, args.task.action.factor * count);
    }
}
