/*
 * Runs every skill, item and state inside a live battle scene, then checks single actions in
 * detail. Use plays out one task's life: it sets the task beside an opposing task at the same time
 * 10 on a fresh timeline, calls beforeExec, exec and OnSousai in that order, then runs each
 * state's endTask five times and endTurn once on every actor. Run drives these UniTasks by
 * stepping engine frames until they finish. Battle and Hit prepare actors with full HP, no states
 * and Sat 0, so the damage repeats from one hit to the next. The other tests check combo counting,
 * damage halving, a delayed hit, damage based on the gap before the user's next task, and the
 * reordering of the timeline.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SkillsTests
{
    /// <summary>
    /// Casts the private static _List of the given type to List&lt;T&gt;. The cast throws if T
    /// differs from the list's element type.
    /// </summary>
    static List<T> List<T>(System.Type list) => (List<T>)list.GetField("_List", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    static void Run(UniTask task)
    {
        // Frames are stepped for at most 20000 iterations, and GetResult then rethrows any
        // exception from the task, so a failing action fails the test.
        var awaiter = task.GetAwaiter();
        Play.Until(() => awaiter.IsCompleted, 20000);
        awaiter.GetResult();
    }

    /// <summary>Runs the action as the program would for one task, then every state's hooks.</summary>
    static async UniTask Use(Action action, Actor user, Actor target, Team userTeam, Team targetTeam, UI ui)
    {
        var timeline = new Timeline();
        var task = new Task(action, user, target, userTeam, targetTeam) { time = 10 };
        // An opposing task is placed at the same time 10, using the first skill of the first
        // member of the target team, so the action runs with another task at its own time.
        timeline.addTask(new Task(targetTeam.allMember[0].skills.getList()[0], targetTeam.allMember[0], user, targetTeam, userTeam) { time = 10 });
        timeline.addTask(task);
        var args = new ActionArgs(task, timeline, ui);
        await action.beforeExec(args);
        await action.exec(args);
        await action.OnSousai(args);
        foreach (var actor in userTeam.allMember.Concat(targetTeam.allMember))
        {
            // Five rounds of endTask give states that count task ends, such as Stella, which hits
            // on its third, time to fire and finish.
            for (var i = 0; i < 5; i++)
            {
                // The states are copied with ToArray, because a hook may add or remove states, and
                // changing the list while looping over it would throw.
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
        // Collects the attack and magic lists and each player's item assets. Distinct drops
        // repeats, so an item shared by several players runs only once.
        var actions = List<AttackData>(typeof(AttackList)).Cast<ActionData>().Concat(List<MagicData>(typeof(MagicList)))
            .Concat(PlayerData._List.SelectMany(p => p.items.Select(i => i.Item))).Distinct().ToList();
        foreach (var data in actions)
        {
            // Each action is run both ways: the player on the enemy, then the enemy on the player.
            foreach (var (user, target, userTeam, targetTeam) in new[] { (player, enemy, players, enemies), (enemy, player, enemies, players) })
            {
                // A RandomItem action is skipped for a user with no items.
                if (user.items.getList().Count == 0 && data.script is RandomItem)
                {
                    continue;
                }
                // Everyone's HP and states are reset before each run, so no action's effects carry
                // into the next.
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

    /// <summary>A running battle's UI, its player and an enemy, both at full HP with no states and
    /// no criticals.</summary>
    static (UI ui, Actor player, Actor enemy) Battle()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var player = Play.Team.players.allMember[0];
        var enemy = Play.Team.enemies.allMember[0];
        foreach (var actor in new[] { player, enemy })
        {
            actor.battleStatus.states.Clear();
            actor.battleStatus.Sat = 0;
        }
        return (GameObject.Find("UI").GetComponent<UI>(), player, enemy);
    }

    static int Hit(Actor user, Actor target, string attack, UI ui)
    {
        // The target's HP is reset before each hit, so results can be compared across calls.
        // Passing null teams keeps the hit to the damage path alone.
        target.battleStatus.resetHp();
        var task = new Task(AttackList.getData(attack).getInstance(), user, target, null, null);
        var awaiter = target.damage(task, ui).GetAwaiter();
        Play.Until(() => awaiter.IsCompleted);
        return awaiter.GetResult();
    }

    [Fact]
    public void Comb00CountsItsStatesAndAnotherActionBreaksTheCombo()
    {
        var (ui, player, enemy) = Battle();
        var comb = AttackList.getData("Comb00").getInstance();
        for (var i = 0; i < 2; i++)
        {
            enemy.battleStatus.resetHp();
            // Comb00 is run twice through exec, and each run leaves one more Comb00State on the
            // user.
            Run(comb.exec(new ActionArgs(new Task(comb, player, enemy, null, null), new Timeline(), ui)));
        }
        Assert.Equal(2, player.battleStatus.states.Count(s => s.name == "Comb00State"));
        Assert.Contains("2コンボだどん!", Play.Out.ToString());
        // Hit uses the damage path with a different attack, and this alone must clear the combo
        // states and print the break message.
        Hit(player, enemy, "牽制打", ui);
        Assert.Empty(player.battleStatus.states);
        Assert.Contains("コンボが切れた！", Play.Out.ToString());
        Play.NoErrors();
    }

    [Fact]
    public void DualProtectHalvesTwoHitsThenEnds()
    {
        var (ui, player, enemy) = Battle();
        // The unprotected damage is measured first. Under DualProtect, each of the next two hits
        // deals full / 2, truncated, so a full hit of 25 becomes 12. After that the state is gone
        // and hits deal full damage again.
        var full = Hit(enemy, player, "敵通常攻撃", ui);
        player.battleStatus.AddState(new State(player, StateList.getData("DualProtectState")));
        Assert.Equal(full / 2, Hit(enemy, player, "敵通常攻撃", ui));
        Assert.Equal(full / 2, Hit(enemy, player, "敵通常攻撃", ui));
        Assert.Empty(player.battleStatus.states);
        Assert.Equal(full, Hit(enemy, player, "敵通常攻撃", ui));
        Play.NoErrors();
    }

    [Fact]
    public void StellaHitsOnTheThirdTaskEndAndIsGone()
    {
        var (ui, player, enemy) = Battle();
        var stella = MagicList.getData("ステラ").getInstance();
        var task = new Task(stella, player, enemy, null, null);
        Run(stella.exec(new ActionArgs(task, new Timeline(), ui)));
        var state = enemy.battleStatus.states.Single();
        // HP is checked before each of the three endTask calls, so the damage must come only with
        // the third, after which the state must have removed itself.
        var hp = enemy.battleStatus.Hp;
        for (var n = 0; n < 3; n++)
        {
            Assert.Equal(hp, enemy.battleStatus.Hp);
            Run(state.endTask(new StateArgs(state, enemy, new Timeline(), ui)));
        }
        Assert.True(enemy.battleStatus.Hp < hp);
        Assert.Empty(enemy.battleStatus.states);
        Play.NoErrors();
    }

    /// <summary>A timeline of the magic's task at 10, an enemy task at 8 and the player's next task
    /// at 4, run as the battle runs it.</summary>
    static void Gap(string magic, UI ui, Actor player, Actor enemy, out Task task)
    {
        var (players, enemies) = (Play.Team.players, Play.Team.enemies);
        var timeline = new Timeline();
        task = new Task(MagicList.getData(magic).getInstance(), player, enemy, players, enemies) { time = 10 };
        // addTask keeps the tasks in descending order, so the timeline reads magic at 10, then
        // enemy at 8, then the player's next task at 4. The enemy's HP is reset before the magic
        // runs.
        timeline.addTask(task);
        timeline.addTask(new Task(AttackList.getData("敵通常攻撃").getInstance(), enemy, player, enemies, players) { time = 8 });
        timeline.addTask(new Task(AttackList.getData("牽制打").getInstance(), player, enemy, players, enemies) { time = 4 });
        enemy.battleStatus.resetHp();
        Run(task.action.exec(new ActionArgs(task, timeline, ui)));
    }

    [Fact]
    public void HumanismAndNecessitaMeasureTheGapToTheUsersNextTask()
    {
        var (ui, player, enemy) = Battle();
        // Enough HP that no hit below is cut off at 0.
        enemy.status.Hp = 1000;
        enemy.battleStatus.reset(enemy.status);
        player.battleStatus.Sp = 0;
        // The enemy's span (8 - 5) is within the player's gap (10 - 4): Humanism hits.
        enemy.battleStatus.Sp = 5;
        Gap("ヒューマニズム", ui, player, enemy, out _);
        Assert.True(enemy.battleStatus.Hp < enemy.battleStatus.MaxHp);
        // With SP 0, the enemy's span is 8 - 0 = 8, which is more than the gap of 6, so Humanism
        // must leave the enemy's HP at its maximum.
        enemy.battleStatus.Sp = 0;
        Gap("ヒューマニズム", ui, player, enemy, out _);
        Assert.Equal(enemy.battleStatus.MaxHp, enemy.battleStatus.Hp);

        // Necessita adds the gap (6) less its team's last time against the other's (4 - 8).
        Gap("ネチェシタ", ui, player, enemy, out var task);
        // The amount added to the factor is 6 - (4 - 8) = 10. The expected damage is the formula
        // with factor + 10, multiplied by the element factor and truncated to an int.
        var expected = (int)(Calc.calcDamage(player.battleStatus.Matk, enemy.battleStatus.Mdfn, player.status.Size, task.action.factor + 10)
            * Calc.calcElement(task.element, enemy.element));
        Assert.Equal(enemy.battleStatus.MaxHp - expected, enemy.battleStatus.Hp);
        Play.NoErrors();
    }

    [Fact]
    public void PinakaMovesItsTaskAheadAndTheTimesStayInOrder()
    {
        var (ui, player, enemy) = Battle();
        var (players, enemies) = (Play.Team.players, Play.Team.enemies);
        var timeline = new Timeline();
        var first = new Task(AttackList.getData("敵通常攻撃").getInstance(), enemy, player, enemies, players) { time = 8 };
        var task = new Task(MagicList.getData("ピナーカ").getInstance(), player, enemy, players, enemies) { time = 5 };
        timeline.addTask(first);
        timeline.addTask(task);
        // Only beforeExec is run. Afterwards the Pinaka task must come first with time 8 and the
        // enemy's task second with 5: the two tasks have traded times, so the list stays
        // descending.
        Run(task.action.beforeExec(new ActionArgs(task, timeline, ui)));
        Assert.Equal(new[] { task, first }, timeline.tasks);
        Assert.Equal(new[] { 8, 5 }, timeline.tasks.Select(t => t.time));
        Play.NoErrors();
    }
}
