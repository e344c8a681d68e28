/*
 * Builds an enemy from a MonsterParam. Each skill is instantiated and renamed to its custom name,
 * and the permanent stats are copied. BattleStatus.reset then turns them into full in-battle
 * values, and comType selects the COM pattern.
 */
using UnityEngine;

public class Enemy : Actor
{
    private int baseExp;
    public int comType;

    public Enemy(MonsterParam param)
    {
        skills = new ActionSlot();//敵の技を初期化
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();

        name = param.name;
        foreach (MonsterSkill s in param.skills)
        {
            Action action = s.data.getInstance();
            action.name = s.customName;
            //スキル追加
            skills.addAction(action);
        }
        name = param.name;
        status.Atk = param.atk;
        status.Dfn = param.dfn;
        status.Mdfn = param.mdfn;
        status.Matk = param.matk;
        status.Sp = param.sp;
        status.Hp = param.hp;
        status.Size = param.size;
        icon = param.image;
        img = param.image;
        comType = param.comType;
        element = param.element;
        BaseExp = param.baseExp;
        // Must come after every stat is set, because reset reads Hp, Sp and the other stats from
        // status.
        battleStatus.reset(status);
    }

    public int BaseExp
    {
        set
        {
            baseExp = value;
        }
        get
        {
            return baseExp;
        }
    }
}
