/*
 * Checks the battle rules without running a scene: the damage formula and its truncation, the
 * element cycle, the ordering of tasks in the timeline, the status values derived by reset and
 * their clamping, the six-action limit of a slot and the filtering of active members. The last two
 * tests touch Play.Team first, so game setup runs before they read the action lists and player
 * data.
 */
using System.Linq;
using Xunit;

public class RulesTests
{
    [Theory]
    [InlineData(100, 50, 10, 50, 151)] // (2*50 + 50) * 1 + 1
    [InlineData(10, 3, 1, 7, 25)]      // (166.67 + 5) * 7 / 50 + 1 = 25.03, cut to 25
    public void CalcDamageFollowsFormulaAndTruncates(int atk, int dfn, int size, int factor, int expected)
    {
        Assert.Equal(expected, Calc.calcDamage(atk, dfn, size, factor));
    }

    [Fact]
    public void CalcElementGivesAdvantageDisadvantageAndNeutral()
    {
        // Flow beats Burn, Crystal beats Flow, Burn beats Crystal.
        var cycle = new[] { ElementType.Burn, ElementType.Flow, ElementType.Crystal };
        // At each step, cycle[(i+1)%3] beats cycle[i]. At i = 2 this wraps round to Burn beating
        // Crystal. The reverse pairing gives 1/1.5, while the same element or Nomal on either side
        // gives 1. The values are compared to 6 decimal places.
        for (var i = 0; i < 3; i++)
        {
            var weak = cycle[i];
            var strong = cycle[(i + 1) % 3];
            Assert.Equal(1.5, Calc.calcElement(strong, weak), 6);
            Assert.Equal(1 / 1.5, Calc.calcElement(weak, strong), 6);
            Assert.Equal(1.0, Calc.calcElement(weak, weak), 6);
            Assert.Equal(1.0, Calc.calcElement(ElementType.Nomal, weak), 6);
            Assert.Equal(1.0, Calc.calcElement(weak, ElementType.Nomal), 6);
        }
    }

    [Fact]
    public void TimelineKeepsTasksDescendingAndReturnsSortedIndex()
    {
        var timeline = new Timeline();
        // Builds a task that carries nothing but a time, which is all the ordering looks at.
        Task At(int time) => new Task(null, null, null, null, null) { time = time };

        // Each call returns the index at which the task lands in the descending list. 5 gives [5]
        // at 0, 9 gives [9,5] at 0, 1 gives [9,5,1] at 2, and 7 gives [9,7,5,1] at 1.
        Assert.Equal(0, timeline.addTask(At(5)));
        Assert.Equal(0, timeline.addTask(At(9)));
        Assert.Equal(2, timeline.addTask(At(1)));
        Assert.Equal(1, timeline.addTask(At(7)));
        Assert.Equal(new[] { 9, 7, 5, 1 }, timeline.tasks.Select(t => t.time));
    }

    [Fact]
    public void BattleStatusResetDerivesMaximumsAndSettersClamp()
    {
        var status = new ActorStatus { Hp = 11, Size = 3, Sp = 110, Atk = 1, Dfn = 2, Matk = 3, Mdfn = 4 };
        var battle = new BattleStatus();
        battle.reset(status);

        Assert.Equal(25, battle.MaxHp); // (33 + 10) * 3 / 5 = 25.8
        Assert.Equal(25, battle.Hp);
        Assert.Equal(15, battle.MaxSp); // 110 / 20 + 10
        Assert.Equal(15, battle.Sp);
        // With these stats, each of Atk, Dfn, Matk and Mdfn comes out 5 higher than in
        // ActorStatus, and Size is carried over unchanged.
        Assert.Equal(new[] { 6, 7, 8, 9, 3 }, new[] { battle.Atk, battle.Dfn, battle.Matk, battle.Mdfn, battle.Size });

        // The setters clamp HP and SP into the range from 0 to their maximums, while values
        // already inside that range pass through unchanged.
        battle.Hp = -5;
        battle.Sp = -5;
        Assert.Equal((0, 0), (battle.Hp, battle.Sp));
        battle.Hp = 1000;
        battle.Sp = 1000;
        Assert.Equal((25, 15), (battle.Hp, battle.Sp));
        battle.Hp = 10;
        battle.Sp = 4;
        Assert.Equal((10, 4), (battle.Hp, battle.Sp));
    }

    [Fact]
    public void ActionSlotHoldsSixActionsAndReportsLowestCost()
    {
        _ = Play.Team;
        var slot = new ActionSlot();
        // Costs 6, 2, 1, 2, 2, 4: the lowest is neither first nor last.
        foreach (var name in new[] { "斬業道", "Comb00", "牽制打", "一念誠意", "ひみつ道具", "死の舞踏" })
        {
            Assert.True(slot.addAction(AttackList.getData(name).getInstance()));
        }

        // A seventh action is refused with false, and the slot keeps its six.
        Assert.False(slot.addAction(AttackList.getData("バナナ投げ").getInstance()));
        Assert.Equal(6, slot.getList().Count);
        Assert.Equal(1, slot.getMinSp());
    }

    [Fact]
    public void ActiveMembersSkipZeroHpAndKeepOrder()
    {
        _ = Play.Team;
        var team = new Team();
        var members = PlayerData._List.Take(3).Select(p => new Player(p)).ToArray();
        foreach (var m in members)
        {
            team.addMember(m);
        }
        // Only the member at zero HP drops out, and the other two keep their order.
        members[1].battleStatus.Hp = 0;

        Assert.Equal(new Actor[] { members[0], members[2] }, team.getActiveMember());
    }
}
