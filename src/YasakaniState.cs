/*
 * Raises Dfn by 20% on the first endTask call and reverts it on the second, removing the state
 * then; it does not override endTurn.
 */
using Cysharp.Threading.Tasks;

class YasakaniState : StateScript
{
    private int n = 0;

    int buff;

    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        BattleStatus st = args.target.battleStatus;
        if (n == 0)
        {
            // Truncated: Dfn 47 gives 9, for 56.
            buff = (int)(st.Dfn * 0.2f);

            int bef_buff = st.Dfn;

            st.Dfn += buff;

            buff = st.Dfn - bef_buff;

            UnityEngine.Debug.Log($"防御力20%UP : Dfn{st.Dfn}");
            await args.ui.ShowLog($"防御力20%UP : Dfn{st.Dfn}");
        }
        if (n == 1)
        {
            st.Dfn -= buff;
            st.RemState(args.state);

            UnityEngine.Debug.Log($"ヤサカニの守護解除 : Dfn{st.Dfn}");
            await args.ui.ShowLog($"ヤサカニの守護解除 : Dfn{st.Dfn}");
        }

        n++;
    }
}
