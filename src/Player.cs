/*
 * Builds the player from a PlayerParam. Skills and items are instantiated from their data and the
 * permanent stats are copied; BattleStatus.reset then makes full in-battle values.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class Player : Actor
{
    private int exp;
    public Texture2D backimg;
    public Player(PlayerParam param)
    {
        skills = new ActionSlot();//プレイヤーの技を初期化
        items = new ActionSlot();
        status = new ActorStatus();
        battleStatus = new BattleStatus();
        name = param.name;
        foreach (PlayerSkill s in param.skills)
        {
            // Unlike enemy skills, these keep the names from their data.
            Action action = s.data.getInstance();
            //スキル追加
            skills.addAction(action);
        }
        foreach (PlayerItem i in param.items)
        {
            items.addAction(i.Item.getInstance());
        }
        status.Atk = param.atk;
        status.Dfn = param.dfn;
        status.Mdfn = param.mdfn;
        status.Matk = param.matk;
        status.Sp = param.sp;
        status.Hp = param.hp;
        // Size is fixed at 5, which cancels reset's *Size/5: Hp 10 gives (10*3+10)*5/5 = 40.
        status.Size = 5;
        icon = param.image;
        img = param.image;
        backimg = param.backImage;
        battleStatus.reset(status);
    }

    public int Exp
    {
        set
        {
            exp = value;
        }
        get
        {
            return exp;
        }
    }

}
