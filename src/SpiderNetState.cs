using Cysharp.Threading.Tasks;
using UnityEngine;

//最も低いステータスを2倍にする
class SpiderNetState : StateScript
{
    /// <summary>
    /// Records which stat was doubled so endTurn undoes only that one.
    /// </summary>
    private string s = "";
    private int n = 0;

    int buff1;

    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        if (n == 0)
        {
            BattleStatus st = args.target.battleStatus;
            // Ties go to the first stat in the order Atk, Dfn, Matk, Mdfn.
            if (st.Atk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "a";

                // Doubles the lowest stat; buff1 holds the amount added, equal to the original
                // value, for example 30 becoming 60.
                buff1 = st.Atk;

                st.Atk += buff1;

                buff1 = st.Atk - buff1;

                Debug.Log($"Atk上昇: {st.Atk}");
            } else if (st.Dfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "d";

                buff1 = st.Dfn;

                st.Dfn += buff1;

                buff1 = st.Dfn - buff1;

                Debug.Log($"Dfn上昇: {st.Dfn}");
            } else if (st.Matk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "ma";

                buff1 = st.Matk;

                st.Matk += buff1;

                buff1 = st.Matk - buff1;

                Debug.Log($"Matk上昇: {st.Matk}");
            } else if (st.Mdfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                s = "md";

                buff1 = st.Mdfn;

                st.Mdfn += buff1;

                buff1 = st.Mdfn - buff1;

                Debug.Log($"Mdfn上昇: {st.Mdfn}");
            }
        }

        n++;
    }

    /// <summary>
    /// If endTask never ran, s is empty and no stat is changed.
    /// </summary>
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("蜘蛛の糸が解除！");

        BattleStatus st = args.target.battleStatus;

        if (s == "a")
        {
            st.Atk -= buff1;
        }

        if (s == "d")
        {
            st.Dfn -= buff1;
        }
        if (s == "ma")
        {
            st.Matk -= buff1;
        }
        if (s == "md")
        {
            st.Mdfn -= buff1;
        }

        await new UniTask();

        st.RemState(args.state);
    }
}
