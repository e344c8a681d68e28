/*
 * Adds SenshuState to the target unless one with that name is already present, then hits once
 * either way.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Senshu : AttackScript
{
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("一日千秋の思いが迸る！");
        var target = args.task.target;
        var battleStatus = target.battleStatus;

        if (!battleStatus.states.Exists(x => x.name == "SenshuState"))
        {
            StateData stateData = StateList.getData("SenshuState");
            // The task is passed in too, unlike most states built here.
            State state = new State(args.task.user, stateData, args.task);
            battleStatus.AddState(state);
        }
        else { Debug.Log("重ね掛け不可"); }

        await args.task.target.singleDamage(args.task, args.ui);
    }
}
