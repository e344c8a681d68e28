/*
 * Lowers Atk, Matk, Dfn and Mdfn by 20% on the first endTask call and returns the amounts at
 * endTurn, when the state removes itself.
 */
using Cysharp.Threading.Tasks;

class JackpotDebuffState : StateScript
{
    private int n = 0;

    int atkBuff;
    int matkBuff;

    int dfnBuff;
    int mdfnBuff;
    public override async UniTask endTask(StateArgs args)
    {
        // Logged on every endTask call, although the stats drop only on the first.
        await args.ui.ShowLog("全ステータス20%ダウン！");

        var st = args.target.battleStatus;

        if (n == 0)
        {
            atkBuff = (int)(st.Atk * 0.2f);
            matkBuff = (int)(st.Matk * 0.2f);

            dfnBuff = (int)(st.Dfn * 0.2f);
            mdfnBuff = (int)(st.Mdfn * 0.2f);

            int bef_atkBuff = st.Atk;
            int bef_matkBuff = st.Matk;

            int bef_dfnBuff = st.Dfn;
            int bef_mdfnBuff = st.Mdfn;

            st.Atk -= atkBuff;
            st.Matk -= matkBuff;

            st.Dfn -= dfnBuff;
            st.Mdfn -= mdfnBuff;

            // Each field is rewritten as the drop seen on the status, so endTurn adds back exactly
            // that; Atk 57 drops by 11 to 46.
            atkBuff = bef_atkBuff - st.Atk;
            matkBuff = bef_matkBuff - st.Matk;

            dfnBuff = bef_dfnBuff - st.Dfn;
            mdfnBuff = bef_mdfnBuff - st.Mdfn;

        }
        n++;
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("全ステータス20%ダウン解除！");

        var st = args.target.battleStatus;

        st.Atk += atkBuff;
        st.Matk += matkBuff;

        st.Dfn += dfnBuff;
        st.Mdfn += mdfnBuff;

        st.RemState(args.state);
    }
}
