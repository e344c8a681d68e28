// Test helper: runs the host's scenes frame by frame without waiting, presses keys through the
// stand-in Input and captures what the console shows.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static StringWriter Out = new StringWriter(), Err = new StringWriter();

    static Play()
    {
        Game.Setup();
        Engine.AddScene("empty", () => { });
    }

    public static TeamData Team => Assets.Get<TeamData>("TeamData");

    public static Player NewPlayer(int index) => new Player(PlayerData._List[index]);

    /// <summary>Lets what an earlier test left running end, then loads the scene with the given
    /// players in TeamData (none: the battle takes the default player).</summary>
    public static void Start(string scene, Team players = null)
    {
        Console.SetOut(Out = new StringWriter());
        Console.SetError(Err = new StringWriter());
        SceneManager.LoadScene("empty");
        Frames(400);
        Out.GetStringBuilder().Clear();
        Team.players = players;
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    /// <summary>Before the enemies plan: each gets one skill, a plain attack on the player.</summary>
    public static void EnemiesOnlyAttack()
    {
        foreach (var enemy in Team.enemies.allMember)
        {
            enemy.skills.getList().Clear();
            enemy.skills.addAction(AttackList.getData("敵通常攻撃").getInstance());
        }
    }

    public static void Frames(int n)
    {
        for (var i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    public static void Until(Func<bool> done, int max = 20000)
    {
        for (var i = 0; !done(); i++)
        {
            Assert.True(i < max, "timed out");
            Engine.Frame();
        }
    }

    public static void Press(params KeyCode[] keys)
    {
        foreach (var key in keys)
        {
            Input.Press(key);
            Frames(2);
        }
    }

    public static bool MenuOpen => GameObject.Find("UI/SelectAction")?.GetComponent<Canvas>().enabled == true;

    public static void NoErrors() => Assert.True(Err.ToString() == "", Err.ToString());
}
