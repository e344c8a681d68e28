/*
 * On the third endTask call, deals a zero-factor hit tied to the state's task and removes the
 * state; endTurn does nothing.
 */
using Cysharp.Threading.Tasks;

class StellaState : StateScript
{
    private int n = 0;
    public override async UniTask endTask(StateArgs args)
    {
        var st = args.target.battleStatus;
        if (n == 2)
        {
            await args.ui.ShowLog("宇宙がぁうたってくれているぅ！");

            await args.target.singleDamage(args.state.task, args.ui, 0, 0, 0, 0, ElementType.Nomal);

            st.RemState(args.state);
        }
        n++;
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await new UniTask();
    }
}
