using Cysharp.Threading.Tasks;

class SutemiState : StateScript
{
    private int n = 0;

    /// <summary>
    /// Hold the amounts actually removed, so the halving can be undone exactly.
    /// </summary>
    private int adebuff = 0;
    private int ddebuff = 0;
    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        if (n == 0)
        {
            BattleStatus st = args.target.battleStatus;
            // Halving truncates: Atk 51 loses 25 and leaves 26.
            adebuff = (int)(st.Atk * 0.5f);
            ddebuff = (int)(st.Dfn * 0.5f);

            int bf1 = st.Atk;
            int bf2 = st.Dfn;

            st.Atk -= adebuff;
            st.Dfn -= ddebuff;

            adebuff = bf1 - st.Atk;
            ddebuff = bf2 - st.Dfn;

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

        st.Atk += adebuff;
        st.Dfn += ddebuff;

        await args.ui.ShowLog($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        UnityEngine.Debug.Log($"{args.target.name}のデバフ解除！Atk:{st.Atk} Dfn:{st.Dfn}");
        st.RemState(args.state);
    }
}
