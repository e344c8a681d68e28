/*
 * Raises Atk by half on the first endTask call and subtracts the same amount at endTurn before
 * removing the state.
 */
using Cysharp.Threading.Tasks;

class LastOfferingState : StateScript
{
    int n = 0;
    int buff;
    public override async UniTask endTask(StateArgs args)
    {
        var st = args.target.battleStatus;

        await args.ui.ShowLog("攻撃力50%アップ！");
        if (n == 0)
        {
            // Truncated: Atk 33 gives 16, so Atk becomes 49 and buff stays 16.
            buff = (int)(st.Atk * 0.5f);

            int bef_buff = st.Atk;

            st.Atk += buff;

            buff = st.Atk - bef_buff;
        }
        n++;
    }
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("攻撃力50%アップ解除！");

        var st = args.target.battleStatus;

        st.Atk -= buff;

        st.RemState(args.state);
    }
}
