/*
 * Raises Dfn and Mdfn by 20% on the first endTask call, logging on every call, and subtracts the
 * stored amounts at endTurn before removing the state.
 */
using Cysharp.Threading.Tasks;

class RaiseBuffState : StateScript
{
    private int n = 0;
    int buff;
    int mbuff;
    public override async UniTask endTask(StateArgs args)
    {
        await args.ui.ShowLog("全防御20%アップ");
        var st = args.target.battleStatus;
        if (n == 0)
        {
            buff = (int)(st.Dfn * 0.2f);
            mbuff = (int)(st.Mdfn * 0.2f);

            int bef_buff = st.Dfn;
            int bef_mbuff = st.Mdfn;

            st.Dfn += buff;
            st.Mdfn += mbuff;

            // Stored as the rise seen on the status; Dfn 47 gives 9, for 56, and endTurn takes
            // that 9 back.
            buff = st.Dfn - bef_buff;
            mbuff = st.Mdfn - bef_mbuff;
        }
        n++;
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("全防御20%アップ解除");
        var st = args.target.battleStatus;

        st.Dfn -= buff;
        st.Mdfn -= mbuff;

        st.RemState(args.state);
    }
}
