/*
 * Checks the loaded game data: that each list has entries, that the states and actions the code
 * asks for by name come back under that name, that each action and state has a script, and that
 * the test team, enemy elements and player items come out as a battle uses them. Some lists are
 * private, so they are read through reflection of a static field named _List. The constructor
 * touches Play.Team, so Play's static constructor runs Game.Setup before any test body. The last
 * test runs a real battle scene and reads the console text that Play captures.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Returns T's private static _List as a plain IEnumerable, so lists of different element types
    /// can be cast to the common ActionData. GetValue takes null because the field is static.
    /// </summary>
    static IEnumerable StaticList<T>() =>
        (IEnumerable)typeof(T).GetField("_List", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// The value is discarded. Reading it only forces Play's static constructor, and with it
    /// Game.Setup, to run first.
    /// </summary>
    public DataTests() => _ = Play.Team;

    [Fact]
    public void EveryListIsLoadedAndEveryUsedStateExists()
    {
        Assert.NotEmpty(PlayerData._List);
        Assert.NotEmpty(MonsterData._List);
        Assert.NotNull(AttackList.getRandomData());
        Assert.NotNull(MagicList.getRandomData());
        Assert.NotNull(SubMagicList.getRandom());
        // Each lookup must return a state carrying the same name. A lookup that fell back to some
        // other entry would fail here.
        foreach (var name in new[] { "AigisState", "AtomicOneState", "BetBuffState", "BetDebuffState", "CallBuffState",
            "CallDebuffState", "ChuState", "Comb00State", "DeathDanceState", "DoomsDayState", "DualProtectState",
            "FourDimentionState", "IchinenseiiState", "JackpotBuffState", "JackpotDebuffState", "LastOfferingState",
            "RaiseBuffState", "RaiseDebuffState", "SabotageState", "SenshuState", "SpiderNetState", "StellaState",
            "SutemiState", "YasakaniState" })
        {
            Assert.Equal(name, StateList.getData(name).name);
        }
        // DoomsDaySub is looked up in MagicList, not StateList, and must be found under its own
        // name there.
        Assert.Equal("DoomsDaySub", MagicList.getData("DoomsDaySub").name);
    }

    [Fact]
    public void EveryActionAndStateScriptResolves()
    {
        // Gathers every action the game can run: the attack, magic and sub-magic lists, the item
        // assets of each player (.Item) and of each monster (.data).
        var actions = StaticList<AttackList>().Cast<ActionData>()
            .Concat(StaticList<MagicList>().Cast<ActionData>())
            .Concat(StaticList<SubMagicList>().Cast<ActionData>())
            .Concat(PlayerData._List.SelectMany(p => p.items).Select(i => i.Item))
            .Concat(MonsterData._List.SelectMany(m => m.items).Select(i => i.data));
        foreach (var data in actions)
        {
            Assert.NotNull(data.script);
        }
        foreach (StateData state in StaticList<StateList>())
        {
            Assert.NotNull(state.script);
        }
    }

    [Fact]
    public void TestTeamHasDefaultPlayerSixActionsAndEnemiesOfSizeFive()
    {
        // Clearing players first makes test() build the default team. The expected result is a
        // single player taken from the first PlayerData entry, with six skills, and enemies whose
        // sizes add up to 5.
        Play.Team.players = null;
        Play.Team.test();

        var player = Assert.Single(Play.Team.players.allMember);
        Assert.Equal(PlayerData._List[0].name, player.name);
        Assert.Equal(6, player.skills.getList().Count);
        Assert.Equal(5, Play.Team.enemies.allMember.Sum(e => e.status.Size));
    }

    [Fact]
    public void EnemyElementFromDataChangesEnchantedMagicDamage()
    {
        // First throws if no monster has an element other than Nomal, so the data must hold at
        // least one such monster.
        var param = MonsterData._List.First(m => m.element != ElementType.Nomal);
        var enemy = new Enemy(param);
        Assert.Equal(param.element, enemy.element);

        var user = new Player(PlayerData._List[0]);
        // Sat is zeroed, as SkillsTests.Battle also does for repeatable damage, so the result can
        // be compared with the plain formula.
        user.battleStatus.Sat = 0;
        var task = new Task(MagicList.getData("ハーレクイン").getInstance(), user, enemy, null, null);
        int Damage(ElementType element)
        {
            task.element = element;
            // The UI is passed as null and the awaiter must already be complete, so the damage is
            // worked out without running any frames.
            var aw = enemy.damage(task, null).GetAwaiter();
            Assert.True(aw.IsCompleted);
            return aw.GetResult();
        }

        // The element numbers are rotated: 1 gives 2, 2 gives 3 and 3 gives 1. The test expects
        // that result to be the element strong against the enemy's element.
        var strong = (ElementType)((int)param.element % 3 + 1);
        // The Nomal element must give exactly the formula's value. The strong element must give
        // 1.5 times it, truncated: a plain 25 gives 37.
        var plain = Calc.calcDamage(user.battleStatus.Matk, enemy.battleStatus.Mdfn, user.status.Size, task.action.factor);
        Assert.Equal(plain, Damage(ElementType.Nomal));
        Assert.Equal((int)(plain * 1.5), Damage(strong));
        Assert.True(Damage(strong) > Damage(ElementType.Nomal));
    }

    [Fact]
    public void PlayerItemsAreItemActionsNamedAfterTheirAssets()
    {
        foreach (var param in PlayerData._List.Where(p => p.items.Count > 0))
        {
            var player = new Player(param);
            // The item actions must match the assets in both name and order.
            Assert.Equal(param.items.Select(i => i.Item.name), player.items.getList(ActionType.Item).Select(a => a.name));
        }
    }

    [Fact]
    public void RandomItemAnnouncesAndUsesOneOfTheUsersItems()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var ui = GameObject.Find("UI").GetComponent<UI>();
        var user = Play.Team.players.allMember[0];
        var target = Play.Team.enemies.getActiveMember()[0];
        var action = AttackList.getData("ひみつ道具").getInstance();
        var task = new Task(action, user, target, Play.Team.players, Play.Team.enemies);

        // The action runs outside the battle loop, on a fresh Timeline. Frames are stepped until
        // it finishes, and GetResult rethrows anything it threw.
        var aw = action.exec(new ActionArgs(task, new Timeline(), ui)).GetAwaiter();
        Play.Until(() => aw.IsCompleted);
        aw.GetResult();

        // Joins the escaped item names with | into a regex alternation. With no items, the pattern
        // would match an empty name, so the next line guards against that.
        var names = string.Join("|", user.items.getList().Select(i => Regex.Escape(i.name)));
        Assert.NotEmpty(user.items.getList());
        // The pattern accepts either line ending. It needs the announcement line, then one of the
        // user's item names followed by "!".
        Assert.Matches($"てってれー\r?\n({names})!\r?\n", Play.Out.ToString());
        Play.NoErrors();
    }
}
