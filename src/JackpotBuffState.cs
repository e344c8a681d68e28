/*
 * Raises Atk, Matk, Dfn and Mdfn by 20% on the first endTask call and takes the same amounts back
 * at endTurn, when the state also removes itself.
 */
using Cysharp.Threading.Tasks;

class JackpotBuffState : StateScript
{
    private int n = 0;

    /// <summary>
    /// Hold the amount added to each stat, read back from the status after the change, so endTurn
    /// subtracts exactly that; they stay 0 if endTask never ran.
    /// </summary>
    int atkBuff;
    int matkBuff;

    int dfnBuff;
    int mdfnBuff;
    public override async UniTask endTask(StateArgs args)
    {
        if (n == 0)
        {
            await args.ui.ShowLog("全ステータス20%アップ！");

            var st = args.target.battleStatus;

            if (n == 0)
            {
                // Truncated: Atk 57 gives 11, raising Atk to 68.
                atkBuff = (int)(st.Atk * 0.2f);
                matkBuff = (int)(st.Matk * 0.2f);

                dfnBuff = (int)(st.Dfn * 0.2f);
                mdfnBuff = (int)(st.Mdfn * 0.2f);

                int bef_atkBuff = st.Atk;
                int bef_matkBuff = st.Matk;

                int bef_dfnBuff = st.Dfn;
                int bef_mdfnBuff = st.Mdfn;

                st.Atk += atkBuff;
                st.Matk += matkBuff;

                st.Dfn += dfnBuff;
                st.Mdfn += mdfnBuff;

                atkBuff = st.Atk - bef_atkBuff;
                matkBuff = st.Matk - bef_matkBuff;

                dfnBuff = st.Dfn - bef_dfnBuff;
                mdfnBuff = st.Mdfn - bef_mdfnBuff;
            }
        }
        // Later calls only count up, so both the log and the raise happen once.
        n++;

        await new UniTask();
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("全ステータス20%アップ解除！");

        var st = args.target.battleStatus;

        st.Atk -= atkBuff;
        st.Matk -= matkBuff;

        st.Dfn -= dfnBuff;
        st.Mdfn -= mdfnBuff;

        st.RemState(args.state);
    }
}
