/*
 * Mirror of Bet with the parity flipped: an odd timeline index gives CallBuffState and an even one
 * CallDebuffState.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Call : MagicScript
{
    public override TargetType targetType { get { return TargetType.Self; } }

    public override async UniTask exec(ActionArgs args)
    {

        await args.ui.ShowLog("運命に身を委ねてコールする！");

        int index = 0;
        foreach(Task task in args.timeline.tasks)
        {
            if(args.task == task) { break; }
            index++;
        }

        StateData stateData = null;
        // Index 1 or 3 buffs; index 0, the front of the timeline, debuffs.
        if(index %2 == 1) { stateData = StateList.getData("CallBuffState"); }
        else { stateData = StateList.getData("CallDebuffState"); }

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
