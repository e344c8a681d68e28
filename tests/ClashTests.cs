using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ClashTests
{
    /// <summary>Every enemy only attacks the player, and the player's first task is at the time of the
    /// first enemy's first task; the turn is then played with the first attack of the list, which
    /// firstAttack, when given, fills.</summary>
    static (Actor player, int time, string log) PlayTurn(string firstAttack = null)
    {
        Play.Start("batlescene");
        var player = Play.Team.players.allMember[0];
        Play.EnemiesOnlyAttack();
        for (var i = 0; firstAttack != null && i < player.skills.getList().Count; i++)
        {
            player.skills.getList()[i] = AttackList.getData(firstAttack).getInstance();
        }
        var time = Play.Team.enemies.allMember[0].battleStatus.MaxSp;
        player.battleStatus.Sp = time;
        Play.Until(() => Play.MenuOpen);
        for (var i = 0; Play.MenuOpen; i++)
        {
            Assert.True(i < 20);
            Play.Press(KeyCode.Return, KeyCode.Return);
            Play.Until(() => Play.MenuOpen || Play.Out.ToString().Contains("時間が動き出す！"), 2000);
        }
        Play.Until(() => Play.MenuOpen || GameObject.Find("SelectMenu") != null, 100000);
        Play.NoErrors();
        return (player, time, Play.Out.ToString());
    }

    [Fact]
    public void TasksAtTheSameTimeClashAndOthersRunAsBefore()
    {
        var (_, time, log) = PlayTurn();
        Assert.True(Regex.Matches(log, "label: 相殺").Count >= 2);
        Assert.DoesNotContain($"Time: {time}\n", log);
        Assert.Contains(Regex.Matches(log, "Time: (\\d+)\n リファルス の 牽制打 が発動！"), m => m.Groups[1].Value != $"{time}");
    }

    [Fact]
    public void KonohaThrowsBackTheAttacksOnItsUserAtTheSameTime()
    {
        var (player, _, log) = PlayTurn("木の葉返し");
        Assert.Contains("遠慮はいらんぞ！", log);
        var thrown = Regex.Match(log, "(.+) の 敵通常攻撃 が跳ね返された！\n(?:.*\n)?\\1に(\\d+)ダメージ");
        Assert.True(thrown.Success, log);
        Assert.True(int.Parse(thrown.Groups[2].Value) > 0);
    }
}
