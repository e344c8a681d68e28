/*
 * Self-targeted gamble on timeline position: the user gets the buff state if this task sits at an
 * even index, otherwise the debuff.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class Bet : MagicScript
{
    public override TargetType targetType { get { return TargetType.Self; } }

    public override async UniTask exec(ActionArgs args)
    {

        await args.ui.ShowLog("運命に身を委ねてベットする！");

        int index = 0;
        foreach (Task task in args.timeline.tasks)
        {
            if (args.task == task) { break; }
            index++;
        }

        StateData stateData = null;
        // Index 0, 2 or 4 gives BetBuffState; a task not found leaves index equal to the list
        // count.
        if (index % 2 == 0) { stateData = StateList.getData("BetBuffState"); }
        else { stateData = StateList.getData("BetDebuffState"); }

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
