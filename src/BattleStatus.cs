/*
 * In-battle copy of an actor's stats, built from ActorStatus by reset, plus the maxima, active
 * states, critical chance, damage rates and the SP cost penalty carried between queued actions.
 * The Hp and Sp setters clamp into the range 0 to the maximum.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStatus : ActorStatus
{
    int maxHp;
    int maxSp;
    public List<State> states = new List<State>();
    int sat = 5; //critical’s probability
    float reciveDamageRateValue = 1f;
    float dealDamageRateValue = 1f;
    /// <summary>
    /// A negative rate is stored as 0.
    /// </summary>
    public float reciveDamageRate
    {   //被ダメージ倍率
        get => this.reciveDamageRateValue;
        set
        {
            this.reciveDamageRateValue = Mathf.Max(value, 0);
        }
    }

    public float dealDamageRate
    {   //与ダメージ倍率
        get => this.dealDamageRateValue;
        set
        {
            this.dealDamageRateValue = Mathf.Max(value, 0);
        }
    }

    /// <summary>
    /// Extra SP added to the next queued action's cost; BattleManager sets it from the action just
    /// paid for.
    /// </summary>
    public int costPenalty
    {
        get;
        set;
    }

    public int Sat
    {
        get
        {
            return sat;
        }
        set
        {
            sat = value;
        }
    }

    public void AddState(State state)
    {
        states.Add(state);
    }
    public void RemState(State state)
    {
        states.Remove(state);
    }

    public void reset(ActorStatus status)
    {
        // Example: Hp 20 and Size 5 give (20*3+10)*5/5 = 70 HP, and Sp 100 gives 100/20+10 = 15
        // SP; both start full.
        maxHp = hp = (int)((status.Hp * 3f + 10f) * status.Size / 5);
        size = status.Size;
        maxSp = sp = status.Sp / 20 + 10;
        atk = status.Atk + 5;
        dfn = status.Dfn + 5;
        matk = status.Matk + 5;
        mdfn = status.Mdfn + 5;
    }

    public int MaxHp
    {
        get
        {
            return maxHp;
        }
    }

    public int MaxSp
    {
        get
        {
            return maxSp;
        }
    }

    /// <summary>
    /// Damage past zero stops at 0 and healing stops at MaxHp: with 30 HP, a hit of 50 leaves 0.
    /// </summary>
    public override int Hp
    {
        set
        { hp = Mathf.Clamp(value, 0, this.MaxHp); }
        get
        {
            return hp;
        }
    }

    public override int Sp
    {
        set
        { sp = Mathf.Clamp(value, 0, this.MaxSp); }
        get
        {
            return sp;
        }
    }

    public void resetHp()
    {
        hp = this.MaxHp;
    }

    public void resetSp()
    {
        sp = this.MaxSp;
    }
}
