/*
 * Lowers two different randomly chosen stats by 30% on the first endTask call and restores them at
 * endTurn before removing the state. buff applies and records one drop, resetSt adds that drop
 * back, and the two share index1, index2 and the debuffs array.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

//破壊工作
//ランダムなステータス2つを30%下げる
class SabotageState : StateScript
{
    private int n = 0;

    private int index1;
    private int index2;

    /// <summary>
    /// Drop actually applied per stat, indexed 0 Atk, 1 Dfn, 2 Matk, 3 Mdfn, matching the switch
    /// cases in both buff and resetSt.
    /// </summary>
    private int[] debuffs = new int[4];

    private async UniTask buff(Actor target, UI ui, int index)
    {
        var st = target.battleStatus;

        float buffFactor = 0.3f;

        switch (index)
        {
            case 0:
                // Truncated: Atk 45 gives 13, leaving 32, and debuffs[0] holds 13.
                int atkdebuff = (int)(st.Atk * buffFactor);
                int bef1 = st.Atk;
                st.Atk -= atkdebuff;
                debuffs[index] = bef1 - st.Atk;
                Debug.Log(target.name + "の攻撃力がさがった！");
                await ui.ShowLog(target.name + "の攻撃力がさがった！");
                break;
            case 1:
                int dfndebuff = (int)(st.Dfn * buffFactor);
                int bef2 = st.Dfn;
                st.Dfn -= dfndebuff;
                debuffs[index] = bef2 - st.Dfn;
                Debug.Log(target.name + "の防御力がさがった！");
                await ui.ShowLog(target.name + "の防御力がさがった！");
                break;
            case 2:
                int matkdebuff = (int)(st.Matk * buffFactor);
                int bef3 = st.Matk;
                st.Matk -= matkdebuff;
                debuffs[index] = bef3 - st.Matk;
                Debug.Log(target.name + "の魔法攻撃力がさがった！");
                await ui.ShowLog(target.name + "の魔法攻撃力がさがった！");
                break;
            case 3:
                int mdfndebuff = (int)(st.Mdfn * buffFactor);
                int bef4 = st.Mdfn;
                st.Mdfn -= mdfndebuff;
                debuffs[index] = bef4 - st.Mdfn;
                Debug.Log(target.name + "の魔法防御力がさがった！");
                await ui.ShowLog(target.name + "の魔法防御力がさがった！");
                break;
        }
    }

    /// <summary>
    /// If endTask never ran, both indices are 0 and debuffs[0] is 0, so this changes nothing.
    /// </summary>
    private void resetSt(Actor target, int index)
    {
        var st = target.battleStatus;

        switch (index)
        {
            case 0:
                st.Atk += debuffs[index];
                break;
            case 1:
                st.Dfn += debuffs[index];
                break;
            case 2:
                st.Matk += debuffs[index];
                break;
            case 3:
                st.Mdfn += debuffs[index];
                break;
        }
        Debug.Log(target.name + "の破壊工作解除");
    }

    public override async UniTask endTask(StateArgs args)
    {
        if (n == 0)
        {
            await args.ui.ShowLog("ランダムなステータスがダウン！");
            System.Random random = new System.Random();

            // ランダムなステータス 0〜3を選ぶ
            index1 = random.Next(4);

            // 所得したstの2つめ
            index2 = (index1 + 1 + random.Next(3)) % 4;

            // The offset 1 + Next(3) runs from 1 to 3, so index2 never equals index1; with index1
            // 3 and Next giving 2, index2 is (3+1+2)%4 = 2.
            await buff(args.target, args.ui, index1);
            await buff(args.target, args.ui, index2);
        }

        n++;
    }

    public override async UniTask endTurn(StateArgs args)
    {
        await args.ui.ShowLog("破壊工作解除！");
        // Restores the same two slots buff wrote.
        resetSt(args.target, index1);
        resetSt(args.target, index2);

        //消去
        args.target.battleStatus.RemState(args.state);
    }
}
