/*
 * Delays a follow-up action: the fifth endTask call runs the DoomsDaySub magic, with the state's
 * user acting on the target, and then removes the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

class DoomsDayState : StateScript
{
    private int n = 0;
    public override async UniTask endTask(StateArgs args)
    {
        var st = args.target.battleStatus;
        // n counts endTask calls from 0, so n == 4 is the fifth call.
        if (n == 4)
        {
            await args.ui.ShowLog("DoomsDayの遅延効果発動！");
            Action sub = MagicList.getData("DoomsDaySub").getInstance();
            ActionArgs actionArgs = new ActionArgs(new Task(sub, args.state.user, args.target, null, null), args.timeline, args.ui);
            await sub.exec(actionArgs);
            st.RemState(args.state);
        }
        n++;

        await new UniTask();
    }
}
