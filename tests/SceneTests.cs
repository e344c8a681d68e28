/*
 * Drives whole scenes through Play: it presses keys, runs frames until a condition holds, and
 * reads the results from GameObjects found by name or path, from Play.Team and from the captured
 * console text. Each test begins with Play.Start, which first lets whatever an earlier test left
 * running end. Each test ends with Play.NoErrors, so any error output during the test fails it.
 * The tests cover the character menu, battle setup, the command and item menus, enemy planning,
 * whole turns, the end of a battle and effects.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void CharacterSelectMovesWithinTheRowAndEnterStartsTheBattleWithTheChoice()
    {
        Play.Start("menu");
        // The name shown after Left is リファルス. After Right it is ウィッカ, and the extra two frames
        // give the type text time to follow.
        Play.Press(KeyCode.LeftArrow);
        Assert.Equal("リファルス", GameObject.Find("name").GetComponent<TextMeshProUGUI>().text);
        Play.Press(KeyCode.RightArrow);
        Play.Frames(2);
        Assert.Equal("ウィッカ", GameObject.Find("name").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("魔法タイプ", GameObject.Find("type").GetComponent<TextMeshProUGUI>().text);
        Play.Press(KeyCode.Return);
        // Enter starts the battle with the character on display, so the team holds that single
        // player.
        Play.Until(() => GameObject.Find("BattleManager") != null);
        Assert.Equal("ウィッカ", Play.Team.players.allMember.Single().name);
        Play.Until(() => Play.MenuOpen);
        Assert.Contains("Playernamespace: ウィッカ", Play.Out.ToString());
        Assert.Contains("play cue battle_wicca", Play.Out.ToString());
        Play.NoErrors();
    }

    [Fact]
    public void BattleStartedAloneUsesTheDefaultPlayerAndFiveSizesOfEnemies()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        Assert.Equal(PlayerData._List[0].name, Play.Team.players.allMember.Single().name);
        var enemies = Play.Team.enemies.allMember;
        Assert.Equal(5, enemies.Sum(e => e.status.Size));
        // Each enemy needs a GameObject of its own name that has a Renderer, and the UI needs
        // exactly one EnemyHP clone per enemy.
        Assert.All(enemies, e => Assert.NotNull(GameObject.Find(e.name)?.GetComponent<Renderer>()));
        Assert.Equal(enemies.Count, GameObject.Find("UI").GetComponentsInChildren<Transform>().Count(t => t.name == "EnemyHP(Clone)"));
        Assert.Contains("戦闘開始", Play.Out.ToString());
        Play.NoErrors();
    }

    [Fact]
    public void CommandMenuOpensAListShowsHelpGoesBackAndQueuesTheAction()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var player = Play.Team.players.allMember[0];
        var attack = GameObject.Find("UI/SelectAction/Attack");
        // Enter on the first command opens the Attack list, and the help text for the first entry,
        // which costs 1 SP, is shown.
        Play.Press(KeyCode.Return);
        Assert.True(attack.GetComponent<Canvas>().enabled);
        Assert.Contains("HelpText: 消費SP1。", Play.Out.ToString());
        var buttons = attack.GetComponentsInChildren<Button>();
        var list = player.skills.getList(ActionType.Attack);
        // Each button must be interactable exactly when its action's cost is within the current
        // SP. Buttons and actions are matched by index, so the two orders must agree.
        Assert.All(list, a => Assert.Equal(a.cost <= player.battleStatus.Sp, buttons[list.IndexOf(a)].interactable));
        Play.Press(KeyCode.DownArrow);
        Assert.Equal(buttons[1].gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
        // Escape closes the list and moves the selection back to the command named 攻撃.
        Play.Press(KeyCode.Escape);
        Assert.False(attack.GetComponent<Canvas>().enabled);
        Assert.Equal("攻撃", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        var target = GameObject.Find("UI/Target").GetComponent<UISelectTarget>();
        var before = target.selectTarget();
        Play.Press(KeyCode.RightArrow);
        // Right must change the target, unless there is only one enemy and nothing else can be
        // picked.
        Assert.True(Play.Team.enemies.Count == 1 || before != target.selectTarget());
        var sp = player.battleStatus.Sp;
        // The first Enter opens the Attack list and the second picks its first entry. SP must then
        // drop by that entry's cost of 1 within 200 frames, and the remaining SP must be printed.
        Play.Press(KeyCode.Return, KeyCode.Return);
        Play.Until(() => player.battleStatus.Sp != sp, 200);
        Assert.Equal(sp - 1, player.battleStatus.Sp);
        Assert.Contains($"SP: 残りSP:{sp - 1}", Play.Out.ToString());
        Play.Until(() => Play.MenuOpen);
        Play.NoErrors();
    }

    [Fact]
    public void EnemiesPlanWhileSpLastsAndTheTimelineShowsTheirRowsInOrder()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        foreach (Enemy enemy in Play.Team.enemies.allMember)
        {
            // When the menu opens, each enemy's SP must be below its cheapest skill, which shows
            // the enemies kept planning while they could still pay for one.
            Assert.True(enemy.battleStatus.Sp < enemy.skills.getMinSp());
        }
        var rows = GameObject.Find("UI/Timeline").GetComponentsInChildren<UITask>();
        var times = rows.Select(r => r.GetTask().time).ToList();
        Assert.Equal(times.OrderByDescending(t => t), times);
        // The Image on child 5 is enabled on every row except one.
        Assert.Equal(rows.Length - 1, rows.Count(r => r.transform.GetChild(5).GetComponent<Image>().enabled));
        var timeline = GameObject.Find("UI/Timeline");
        // Queues actions turn after turn until the timeline holds more than 9 children, failing
        // after 15 rounds.
        for (var i = 0; timeline.transform.childCount <= 9; i++)
        {
            Assert.True(i < 15);
            Play.Press(KeyCode.Return, KeyCode.Return);
            Play.Until(() => Play.MenuOpen);
        }
        // Up first, so the view is off its lowest end before Down scrolls it.
        Play.Press(KeyCode.UpArrow);
        var baseY = timeline.GetComponent<UITimeline>().baseY;
        Play.Press(KeyCode.DownArrow);
        // Down after Up must raise baseY.
        Assert.True(timeline.GetComponent<UITimeline>().baseY > baseY);
        Play.NoErrors();
    }

    [Fact]
    public void ATurnResolvesTheTimelineRunsTheStatesAndRefillsSp()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var player = Play.Team.players.allMember[0];
        player.battleStatus.AddState(new State(player, StateList.getData("SutemiState")));
        // Atk is read after SutemiState is added. After the turn it must equal this value again,
        // and the state must be gone.
        var atk = player.battleStatus.Atk;
        while (Play.MenuOpen)
        {
            // Confirms whatever is selected each round, with 40 frames in between, until the menu
            // stays closed and the turn runs.
            Play.Press(KeyCode.Return, KeyCode.Return);
            Play.Frames(40);
        }
        Play.Until(() => Play.MenuOpen || GameObject.Find("SelectMenu") != null, 100000);
        var log = Play.Out.ToString();
        Assert.Contains("時間が動き出す！", log);
        Assert.Contains("Time: ", log);
        Assert.Contains("にデバフ！", log);
        Assert.Contains("のデバフ解除！", log);
        Assert.Equal(atk, player.battleStatus.Atk);
        Assert.DoesNotContain(player.battleStatus.states, s => s.name == "SutemiState");
        // If the battle ended, the menu is not open and the check passes. If a new turn began, the
        // player's SP must be back at MaxSp.
        Assert.True(!Play.MenuOpen || player.battleStatus.Sp == player.battleStatus.MaxSp);
        // The log panel must hold at most 5 entries after a full turn.
        Assert.True(GameObject.Find("UI/Log").transform.childCount <= 5);
        Play.NoErrors();
    }

    [Fact]
    public void ABattlePlayedToItsEndReturnsToTheMenuAndANewBattleStarts()
    {
        Play.Start("batlescene");
        // Whenever the menu is open, the lambda confirms the current choice, and it keeps stepping
        // until the battle returns to SelectMenu. The 200000-frame limit allows for a whole
        // battle.
        Play.Until(() =>
        {
            if (Play.MenuOpen)
            {
                Play.Press(KeyCode.Return, KeyCode.Return);
            }
            return GameObject.Find("SelectMenu") != null;
        }, 200000);
        Assert.Matches("YOU (WIN|LOSE)", Play.Out.ToString());
        Play.Frames(4);
        // Enter on the menu, with no key moved, starts a new battle as リファルス.
        Play.Press(KeyCode.Return);
        Play.Until(() => Play.MenuOpen);
        Assert.Equal("リファルス", Play.Team.players.allMember.Single().name);
        Play.NoErrors();
    }

    [Fact]
    public void ThePlayerDownPlaysTheGameoverCueAndReturnsToTheMenu()
    {
        var players = new Team();
        var player = Play.NewPlayer(0);
        // With HP 1, the first enemy hit that lands ends the battle.
        player.battleStatus.Hp = 1;
        players.addMember(player);
        Play.Start("batlescene", players);
        // With no SP the player queues nothing, so every enemy attack lands.
        player.battleStatus.Sp = 0;
        Play.EnemiesOnlyAttack();
        Play.Until(() => GameObject.Find("SelectMenu") != null, 100000);
        var log = Play.Out.ToString();
        Assert.Contains("play cue gameover", log);
        Assert.Contains("YOU LOSE", log);
        Play.NoErrors();
    }

    [Fact]
    public void TheActingRowOfTheTimelineDrawsAboveTheOthers()
    {
        Play.Start("batlescene");
        // With no SP the player queues nothing, and the enemies' rows act in turn.
        Play.Team.players.allMember[0].battleStatus.Sp = 0;
        Play.EnemiesOnlyAttack();
        // Finds the timeline row raised to sorting order 100. The ?. returns null instead of
        // throwing while the timeline is missing.
        UITask Picked() => GameObject.Find("UI/Timeline")?.GetComponentsInChildren<UITask>().FirstOrDefault(r => r.GetComponent<Canvas>().sortingOrder == 100);
        Play.Until(() => Picked() != null);
        var row = Picked();
        // The row must still be raised two frames later, not just for a single frame.
        Play.Frames(2);
        Assert.Equal(100, row.GetComponent<Canvas>().sortingOrder);
        Play.Until(() => Play.MenuOpen || GameObject.Find("SelectMenu") != null, 100000);
        Play.NoErrors();
    }

    [Fact]
    public void TheItemListShowsThePlayersItemsAndQueuesOne()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var player = Play.Team.players.allMember[0];
        // Two Downs move to the third command, and Enter opens its Item list.
        Play.Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Assert.True(GameObject.Find("UI/SelectAction/Item").GetComponent<Canvas>().enabled);
        var items = player.items.getList(ActionType.Item);
        // The console must list each item as ItemN, numbered from 1 in the list's order.
        Assert.All(items, i => Assert.Contains($"Item{items.IndexOf(i) + 1}: {i.name}", Play.Out.ToString()));
        var sp = player.battleStatus.Sp;
        // Enter uses the first item. SP must fall by that item's cost, and its label must be
        // printed.
        Play.Press(KeyCode.Return);
        Play.Until(() => player.battleStatus.Sp != sp, 200);
        Assert.Equal(sp - items[0].cost, player.battleStatus.Sp);
        Assert.Contains($"label: {items[0].name}", Play.Out.ToString());
        Play.NoErrors();
    }

    [Fact]
    public void FiveChuStatesEndTheBattleAfterTheTurn()
    {
        var players = new Team();
        // Player 2 starts the battle with five ChuStates. The battle must end after that turn with
        // the win text, within the default limit of 20000 frames.
        var player = Play.NewPlayer(2);
        for (var i = 0; i < 5; i++)
        {
            player.battleStatus.AddState(new State(player, StateList.getData("ChuState")));
        }
        players.addMember(player);
        Play.Start("batlescene", players);
        Play.Until(() =>
        {
            if (Play.MenuOpen)
            {
                Play.Press(KeyCode.Return, KeyCode.Return);
            }
            return GameObject.Find("SelectMenu") != null;
        });
        Assert.Contains("おどってないよるをしらない！WIN！", Play.Out.ToString());
        Play.NoErrors();
    }

    [Fact]
    public void AnEffectIsShownTurnsAndIsDestroyed()
    {
        Play.Start("batlescene");
        Play.Until(() => Play.MenuOpen);
        var action = AttackList.getData("Comb00").getInstance();
        GameObject.Find("UI").GetComponent<UI>().ShowEffect((Play.Team.enemies.allMember[0], action));
        // The effect is found by its prefab name plus "(Clone)". Its z rotation must change within
        // one frame, and the object must be destroyed within 200 more.
        var effect = GameObject.Find(action.effect.name + "(Clone)");
        var angle = effect.transform.rotation.eulerAngles.z;
        Play.Frames(1);
        Assert.NotEqual(angle, effect.transform.rotation.eulerAngles.z);
        Play.Frames(200);
        Assert.True(effect == null);
        Play.NoErrors();
    }
}
