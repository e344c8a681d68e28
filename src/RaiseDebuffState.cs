/*
 * Lowers Dfn and Mdfn by 20% on the first endTask call, logging on every call, and adds the stored
 * amounts back at endTurn before removing the state.
 */
using Cysharp.Threading.Tasks;

class RaiseDebuffState : StateScript
{
    private int n = 0;
    int buff;
    int mbuff;
    public override async UniTask endTask(StateArgs args)
    {
        await args.ui.ShowLog("全防御20%ダウン");
        var st = args.target.battleStatus;
        if (n == 0)
        {
            buff = (int)(st.Dfn * 0.2f);
            mbuff = (int)(st.Mdfn * 0.2f);

            int bef_buff = st.Dfn;
            int bef_mbuff = st.Mdfn;

            st.Dfn -= buff;
            st.Mdfn -= mbuff;

            // Stored as the drop seen on the status; Dfn 47 loses 9, down to 38, and endTurn adds
            // that 9 back.
            buff = bef_buff - st.Dfn;
            mbuff = bef_mbuff - st.Mdfn;
        }
        n++;
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("全防御20%ダウン解除");
        var st = args.target.battleStatus;

        st.Dfn += buff;
        st.Mdfn += mbuff;

        st.RemState(args.state);
    }
}
