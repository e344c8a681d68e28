/*
 * Applies a state to the acting user whose kind depends on the task's position in the timeline:
 * every fifth position gets the buff, all others the debuff.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

//turn%5=4で強化状態、それ以外で弱体状態を付与
class Jackpot : MagicScript
{
    public override TargetType targetType
    {
        get
        {
            return TargetType.Self;
        }
    }
    public override async UniTask exec(ActionArgs args)
    {
        //発動メイン
        await args.ui.ShowLog("運命が今ここに！");
        // count is the zero-based index of the current task, or the list length if it isn't found;
        // indices 4, 9 and 14 select the buff.
        var count = 0;
        foreach(Task task in args.timeline.tasks)
        {
            if(args.task == task)
            {
                break;
            }
            count++;
        }
        
        StateData stateData = null;
        if(count % 5 == 4)
        {
            stateData = StateList.getData("JackpotBuffState");
        }
        else
        {
            stateData = StateList.getData("JackpotDebuffState");
        }

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
        
    }
}
