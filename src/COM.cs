/*
 * Picks an enemy's next action according to its comType. Every pattern draws from the skills whose
 * cost the current SP covers. Patterns 1 and 2 reroll an unwanted action type, 3 and 4 lean toward
 * cheap skills, and 9 and 10 use the cheap-leaning choice only while a partner type is alive.
 * Every pattern returns a null target.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class COM
{
    // One generator for every pick, so a reroll made in the same tick draws anew.
    static readonly System.Random random = new System.Random();

    /// <summary>
    /// Completes synchronously; awaiting a completed task does not wait.
    /// </summary>
    public async UniTask<(Action, Actor)> selectAction(Enemy enemy, Team players, Team enemies)
    {
        await UniTask.CompletedTask;

        var _args = new args(enemy, players, enemies);
        switch (enemy.comType)
        {
            case 1: //魔法攻撃を外しまくる
                return pattern1(_args);
            case 2: //物理攻撃を外しまくる
                return pattern2(_args);
            case 3:  //サポの魔人用 控えめに使ってくる
                return pattern3(_args);
            case 4://ふたばの魔人用 控えめに使ってくる
                return pattern4(_args);
            case 9: //味方にふたばか魔人がしんだらサポ魔人がなやみだす
                return pattern9(_args);
            case 10://味方にサポかがいがしんだらふたば魔人がなやみだす
                return pattern10(_args);
            // Any other comType, including 0, picks uniformly.
            default:
                return pattern11(_args);
        }
    }

    struct args
    {
        public Enemy enemy;
        public Team players;
        public Team enemies;
        public args(Enemy enemy, Team players, Team enemies)
        {
            this.enemy = enemy;
            this.players = players;
            this.enemies = enemies;
        }
    }

    (Action, Actor) pattern1(args args)
    {
        var action = pattern11(args);
        // A magic pick is redrawn once with 70% odds, and the redraw may be magic again.
        if (action.Item1.type == ActionType.Magic && random.Next(100) < 70)
        {
            action = pattern11(args);
        }

        return action;
    }

    (Action, Actor) pattern2(args args)
    {
        var action = pattern11(args);
        if (action.Item1.type == ActionType.Attack && random.Next(100) < 70)
        {
            action = pattern11(args);
        }
        return action;
    }

    (Action, Actor) pattern3(args args)
    {
        var acList = args.enemy.skills.getList();
        var actionList = new List<Action>();
        // This walk uses a new generator on each call rather than the shared one.
        var rand = new System.Random();

        for (int i = 0; i < acList.Count; i++)
        {
            if (args.enemy.battleStatus.Sp >= acList[i].cost)
            {
                actionList.Add(acList[i]);
            }
        }

        // The walk goes cheapest first and stops at each step with 70% odds, otherwise ending on
        // the last entry. With three skills, the odds are 70%, 21% and 9%.
        actionList.Sort((Action a, Action b) => { return a.cost - b.cost; });

        var index = 0;
        for (int j = 0; j < actionList.Count; j++)
        {
            index = j;
            if (rand.Next(100) < 70)
            {
                break;
            }
        }
        return (actionList[index], null);
    }

    (Action, Actor) pattern4(args args)
    {
        var acList = args.enemy.skills.getList();
        var actionList = new List<Action>();
        var rand = new System.Random();

        for (int i = 0; i < acList.Count; i++)
        {
            if (args.enemy.battleStatus.Sp >= acList[i].cost)
            {
                actionList.Add(acList[i]);
            }
        }

        // Same cheapest-first walk as pattern3.
        actionList.Sort((Action a, Action b) => { return a.cost - b.cost; });

        var index = 0;
        for (int j = 0; j < actionList.Count; j++)
        {
            index = j;
            if (rand.Next(100) < 70)
            {
                break;
            }
        }
        return (actionList[index], null);
    }

    (Action, Actor) pattern9(args args)
    {
        int activeChuColleague = 0;
        var enemyActiveMember = args.enemies.getActiveMember();
        foreach (Enemy e in enemyActiveMember)
        {
            // Counts living allies of type 4 or 10; with none left, this enemy switches to uniform
            // picks.
            if (e.comType == 4 || e.comType == 10)
            {
                activeChuColleague++;
            }
        }
        if (activeChuColleague == 0)
        {
            return pattern11(args);
        }
        return pattern3(args);
    }

    (Action, Actor) pattern10(args args)
    {
        int activeSapoColleague = 0;
        var enemyActiveMember = args.enemies.getActiveMember();
        foreach (Enemy e in enemyActiveMember)
        {
            // Mirror of pattern9: with no living ally of type 3 or 9, picks become uniform.
            if (e.comType == 3 || e.comType == 9)
            {
                activeSapoColleague++;
            }
        }
        if (activeSapoColleague == 0)
        {
            return pattern11(args);
        }
        return pattern4(args);
    }

    (Action, Actor) pattern11(args args)
    {
        var s = args.enemy.skills.getList();
        var list = new List<Action>();

        for (int i = 0; i < s.Count; i++)
        {
            // Only the action's cost is compared here; the carried costPenalty is not.
            if (args.enemy.battleStatus.Sp >= s[i].cost)
            {
                list.Add(s[i]);
            }
        }
        // Uniform over the affordable actions; BattleManager calls this only while SP covers the
        // cheapest skill.
        var index = random.Next(list.Count);
        return (list[index], null);
    }
}
