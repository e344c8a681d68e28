/*
 * Base data for every combatant: permanent stats, in-battle stats, skill and item slots, images
 * and element. damage fills in the inputs of one hit from the acting task, rolls a critical and
 * applies the element multiplier. It then passes the number through the user's states and this
 * actor's states and subtracts it from HP. singleDamage and singleHeal run damage and then hand
 * the same number to the UI.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class Actor
{
    public ActorStatus status;
    public BattleStatus battleStatus;
    public string name;
    public int lv;
    public ActionSlot skills;
    public ActionSlot items;
    public Texture2D img;
    public ElementType element;
    public Texture2D icon;

    protected Actor()
    {
        skills = new ActionSlot();
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();
    }

    public bool isActive()
    {
        return battleStatus.Hp > 0;
    }

    public async UniTask singleDamage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0, ElementType Element = ElementType.Nomal)
    {
        int d = await damage(task, ui, Atk, Dfn, Size, Factor, Element);
        await ui.damage((this, d));

    }
    public async UniTask singleHeal(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0, ElementType Element = ElementType.Nomal)
    {
        int d = await damage(task, ui, Atk, Dfn, Size, Factor, Element);
        await ui.heal((this, d));
    }

    /// <summary>自分へのダメージを計算して返す。UI表示はしない</summary>
    public async UniTask<int> damage(Task task, UI ui, int Atk = 0, int Dfn = 0, int Size = 0, int Factor = 0, ElementType Element = ElementType.Nomal)
    {
        // Zero in Atk, Dfn, Size or Factor, and Nomal in Element, mean the value was not given.
        // Atk and Dfn then come from the user's and this actor's physical stats for Attack, or
        // magic stats for Magic; other action types keep them as passed.
        if (task.action.type == ActionType.Attack)
        {
            if (Atk == 0) Atk = task.user.battleStatus.Atk;
            if (Dfn == 0) Dfn = this.battleStatus.Dfn;
        }

        if (task.action.type == ActionType.Magic)
        {
            if (Atk == 0) Atk = task.user.battleStatus.Matk;
            if (Dfn == 0) Dfn = this.battleStatus.Mdfn;
        }

        if (Size == 0) Size = task.user.status.Size;
        if (Factor == 0) Factor = task.action.factor;
        if (Element == ElementType.Nomal) Element = task.element;

        int d = Calc.calcDamage(Atk, Dfn, Size, Factor); //ダメージを計算
        double e = Calc.calcElement(Element, this.element); //属性の有利不利倍率

        //会心の一撃
        int CriticalRate = 100;
        // Sat is the critical chance in percent; with the default 5, Next(100) lands below it
        // about one time in twenty. A critical adds CriticalRate percent, so 40 becomes 40 +
        // 40*100/100 = 80.
        if (new System.Random().Next(100) < task.user.battleStatus.Sat)
        {
            Debug.Log(">>>会心の一撃！<<<");
            d += d * CriticalRate / 100;
        }

        int variance = (int)(d * e);

        // Iterating snapshots lets a hook add or remove states without breaking the loop; the
        // user's hooks see the number first, then this actor's, each getting the previous result.
        foreach (State s in task.user.battleStatus.states.ToArray())
        {
            variance = await s.OnDealDamage(s, task.user, task, ui, variance);
        }

        foreach (State s in this.battleStatus.states.ToArray())
        {
            variance = await s.OnReciveDamage(s, this, task, ui, variance);
        }

        //実ダメージ
        battleStatus.Hp -= variance;

        //返して終わり
        return variance;
    }
}
