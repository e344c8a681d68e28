/*
 * Gives the acting user a buff when its task's one-based timeline position is in the prime table,
 * and a debuff otherwise.
 */
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;

class Raise : MagicScript
{
    /// <summary>
    /// Primes below 100 only, so any position above 97 gets the debuff.
    /// </summary>
    int[] sosu = {2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37, 41, 43, 47,
        53, 59, 61, 67, 71, 73, 79, 83, 89, 97,};
    
    public override TargetType targetType
    {
        get
        {
            return TargetType.Self;
        }
    }
    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("運命に身を委ねレイズする！");
        //素数turnなら強化状態、それ以外は弱体状態を付与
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
        // count + 1 makes the position one-based: index 4 gives 5 and the buff, index 3 gives 4
        // and the debuff; a task not found counts as the list length.
        if(Array.IndexOf(sosu, count + 1) >= 0)
        {
            stateData = StateList.getData("RaiseBuffState");
        }
        else
        {
            stateData = StateList.getData("RaiseDebuffState");
        }

        State state = new State(args.task.user, stateData);
        args.task.user.battleStatus.AddState(state);
    }
}
