/*
 * Doubles the target's lowest stat among Atk, Dfn, Matk and Mdfn on the first endTask call and
 * takes the added amount back at endTurn. endTask records which stat it raised in stat and the
 * amount in buff, and endTurn reads both to revert that one stat before removing the state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

//最も低いステータスを2倍にする
class SpiderNetState : StateScript
{
    /// <summary>
    /// Codes a, d, ma and md mark the raised stat for endTurn.
    /// </summary>
    private string stat = "";
    private int n = 0;

    int buff;

    public override async UniTask endTask(StateArgs args)
    {
        await new UniTask();
        if (n == 0)
        {
            BattleStatus st = args.target.battleStatus;
            // Branches are checked in the order Atk, Dfn, Matk, Mdfn, so a tie goes to the earlier
            // one: with Atk and Matk both lowest at 30, Atk is raised. One branch always matches,
            // since the minimum is one of the four values.
            if (st.Atk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                stat = "a";

                // Doubles the lowest stat; buff holds the amount added, equal to the original
                // value, for example 30 becoming 60.
                buff = st.Atk;

                st.Atk += buff;

                buff = st.Atk - buff;

                Debug.Log($"Atk上昇: {st.Atk}");
            } else if (st.Dfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                stat = "d";

                buff = st.Dfn;

                st.Dfn += buff;

                buff = st.Dfn - buff;

                Debug.Log($"Dfn上昇: {st.Dfn}");
            } else if (st.Matk == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                stat = "ma";

                buff = st.Matk;

                st.Matk += buff;

                buff = st.Matk - buff;

                Debug.Log($"Matk上昇: {st.Matk}");
            } else if (st.Mdfn == Mathf.Min(st.Atk, st.Dfn, st.Matk, st.Mdfn))
            {
                stat = "md";

                buff = st.Mdfn;

                st.Mdfn += buff;

                buff = st.Mdfn - buff;

                Debug.Log($"Mdfn上昇: {st.Mdfn}");
            }
        }

        // Later calls only count up, so the stat is doubled once.
        n++;
    }

    /// <summary>
    /// If endTask never ran, stat is empty and no stat is changed.
    /// </summary>
    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("蜘蛛の糸が解除！");

        BattleStatus st = args.target.battleStatus;

        if (stat == "a")
        {
            st.Atk -= buff;
        }

        if (stat == "d")
        {
            st.Dfn -= buff;
        }
        if (stat == "ma")
        {
            st.Matk -= buff;
        }
        if (stat == "md")
        {
            st.Mdfn -= buff;
        }

        await new UniTask();

        st.RemState(args.state);
    }
}
