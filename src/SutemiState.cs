/*
 * Halves Atk and Dfn on the first endTask call and adds the recorded drops back at endTurn, which
 * also removes the state.
 */
using Cysharp.Threading.Tasks;

class SutemiState : StateScript
{
    private int n = 0;

    private int atkDebuff = 0;
    private int dfnDebuff = 0;
    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        if (n == 0)
        {
            BattleStatus st = args.target.battleStatus;
            // Truncated: Atk 25 gives 12, leaving 13, and Dfn 9 gives 4, leaving 5.
            atkDebuff = (int)(st.Atk * 0.5f);
            dfnDebuff = (int)(st.Dfn * 0.5f);

            int beforeAtk = st.Atk;
            int beforeDfn = st.Dfn;

            st.Atk -= atkDebuff;
            st.Dfn -= dfnDebuff;

            // Stored as the drop seen on the status; left at 0 if endTask never ran, so endTurn
            // then changes nothing.
            atkDebuff = beforeAtk - st.Atk;
            dfnDebuff = beforeDfn - st.Dfn;

            await args.ui.ShowLog($"{args.state.name}にデバフ！Atk:{st.Atk} Dfn:{st.Dfn}");
            UnityEngine.Debug.Log($"{args.state.name}にデバフ！Atk:{st.Atk} Dfn:{st.Dfn}");
        }
        n++;
    }
    /// <summary>
    /// Restores the stats and removes this state.
    /// </summary>
    public override async UniTask endTurn(StateArgs args)
    {
        await new UniTask();
        BattleStatus st = args.target.battleStatus;

        st.Atk += atkDebuff;
        st.Dfn += dfnDebuff;

        await args.ui.ShowLog($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        UnityEngine.Debug.Log($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        st.RemState(args.state);
    }
}
