using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SkillsTests
{
    static List<T> List<T>(System.Type list) => (List<T>)list.GetField("_List", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    static void Run(UniTask task)
    {
        var awaiter = task.GetAwaiter();
        Play.Until(() => awaiter.IsCompleted, 20000);
        awaiter.GetResult();
    }

    /// <summary>Runs the action as the program would for one task, then every state's hooks.</summary>
    static async UniTask Use(Action action, Actor user, Actor target, Team userTeam, Team targetTeam, UI ui)
    {
        var timeline = new Timeline();
        var task = new Task(action, user, target, userTeam, targetTeam) { time = 10 };
        timeline.addTask(new Task(targetTeam.allMember[0].skills.getList()[0], targetTeam.allMember[0], user, targetTeam, userTeam) { time = 10 });
        timeline.addTask(task);
        var args = new ActionArgs(task, timeline, ui);
        await action.beforeExec(args);
        await action.exec(args);
        await action.OnSousai(args);
        foreach (var actor in userTeam.allMember.Concat(targetTeam.allMember))
        {
            for (var i = 0; i < 5; i++)
            {
                foreach (var state in actor.battleStatus.states.ToArray())
                {
                    await state.endTask(new StateArgs(state, actor, timeline, ui));
                }
            }
            foreach (var state in actor.battleStatus.states.ToArray())
            {
                await state.endTurn(new StateArgs(state, actor, timeline, ui));
            }
        }
    }

    [Fact]
    public void EverySkillItemAndStateRunsInABattle()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var ui = GameObject.Find("UI").GetComponent<UI>();
        var players = Play.Team.players;
        var enemies = Play.Team.enemies;
        var player = players.allMember[0];
        var enemy = enemies.allMember[0];
        var actions = List<AttackData>(typeof(AttackList)).Cast<ActionData>().Concat(List<MagicData>(typeof(MagicList)))
            .Concat(PlayerData._List.SelectMany(p => p.items.Select(i => i.Item))).Distinct().ToList();
        foreach (var data in actions)
        {
            foreach (var (user, target, userTeam, targetTeam) in new[] { (player, enemy, players, enemies), (enemy, player, enemies, players) })
            {
                if (user.items.getList().Count == 0 && data.script is RandomItem)
                {
                    continue;
                }
                foreach (var a in players.allMember.Concat(enemies.allMember))
                {
                    a.battleStatus.resetHp();
                    a.battleStatus.states.Clear();
                }
                Run(Use(data.getInstance(), user, target, userTeam, targetTeam, ui));
            }
        }
        System.IO.File.WriteAllText("/tmp/skills_out.txt", Play.Out.ToString());
        Play.NoErrors();
    }
}
