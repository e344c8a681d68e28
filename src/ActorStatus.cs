/*
 * Plain holder for an actor's permanent stats, which BattleStatus.reset reads to build in-battle
 * values. Every property is virtual, so BattleStatus can add clamping to Hp and Sp while sharing
 * the protected fields.
 */
using UnityEngine;

public class ActorStatus
{
    protected int hp;
    protected int sp;
    protected int atk;
    protected int dfn;
    protected int matk;
    protected int mdfn;
    protected int size;

    public virtual int Size
    {
        set
        { size = value; }
        get
        {
            return size;
        }
    }
    /// <summary>
    /// The base setter stores any value, negatives included; only the BattleStatus override limits
    /// it.
    /// </summary>
    public virtual int Hp
    {
        set
        { hp = value; }
        get
        {
            return hp;
        }
    }

    public virtual int Sp
    {
        set
        { sp = value; }
        get
        {
            return sp;
        }
    }

    public virtual int Atk
    {
        set
        { atk = value; }
        get
        {
            return atk;
        }
    }

    public virtual int Dfn
    {
        set
        { dfn = value; }
        get
        {
            return dfn;
        }
    }

    public virtual int Matk
    {
        set
        { matk = value; }
        get
        {
            return matk;
        }
    }

    public virtual int Mdfn
    {
        set
        { mdfn = value; }
        get
        {
            return mdfn;
        }
    }
}
