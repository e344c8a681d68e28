/*
 * Holds a pending hit for turn end: endTurn logs, damages the target once using the timeline's
 * first task, then removes the state; endTask does nothing.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DeathDanceState : StateScript
{
    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
    }

    public override async UniTask endTurn(StateArgs args)
    {
        Debug.Log("死へのリミットが迫る！");
        await args.ui.ShowLog("死へのリミットが迫る！");
        await args.target.singleDamage(args.timeline.tasks[0], args.ui, 50, 50, args.target.battleStatus.Size, 20, ElementType.Nomal);
        args.target.battleStatus.RemState(args.state);
    }
}
