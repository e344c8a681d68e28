/*
 * Rewrites the user's own upcoming tasks into DoomsDaySub actions, then marks the target with
 * DoomsDayState.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

class DoomsDay : MagicScript
{

    public override async UniTask exec(ActionArgs args)
    {
        await args.ui.ShowLog("終末の時が訪れる！");
        MagicData subData = MagicList.getData("DoomsDaySub");
        StateData stateData = StateList.getData("DoomsDayState");
        State state = new State(args.task.user, stateData, args.task);

        bool isAhead = false;
        int count = 0;
        foreach (Task task in args.timeline.tasks)
        {
            // Scanning starts at this task, which the user owns, so it counts as the first of four
            // rewrites.
            if (args.task == task) { isAhead = true; }
            if (isAhead)
            {
                if (task.user == args.task.user)
                {
                    // Each task gets its own instance from getInstance; the break after the fourth
                    // leaves later tasks unchanged.
                    task.action = subData.getInstance();
                    count++;
                }
            }
            if (count == 4) { break; }
        }

        args.task.target.battleStatus.AddState(state);
    }
}
