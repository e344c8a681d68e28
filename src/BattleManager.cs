/*
 * Runs one battle scene until a scene change. Start takes the UI, BGM and both teams from
 * TeamData, and the first Update starts the turn loop once. Each turn, enemies and then the player
 * spend SP to queue tasks on a Timeline ordered by the SP left when each task was queued. Every
 * task gets beforeExec, and then tasks run from the highest time down, with state hooks after each
 * task and at turn end. A loss, a ChuState win or an empty enemy team loads the menu scene;
 * otherwise SP refills.
 */
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;
using UnityEngine.SceneManagement;

internal class BattleManager : MonoBehaviour
{
    Team players;
    Team enemies;
    private string targetSceneName = "menu";

    UI ui;
    BGM bgm;

    /// <summary>
    /// Guards the single call of startBattle; Update still runs every frame, and clearing the flag
    /// before the await keeps later frames from starting a second battle.
    /// </summary>
    bool init = true;
    [SerializeField] private TeamData teamData;

    public void Start()
    {
        ui = GameObject.Find("UI").GetComponent<UI>();
        bgm = GameObject.Find("BGM").GetComponent<BGM>();

        teamData.test();

        players = teamData.players;
        enemies = teamData.enemies;
    }

    /// <summary>
    /// 戦闘開始関数を非同期で起動し，awaitでもう一つの非同期関数をキャッチする
    /// </summary>

    public async void Update()
    {
        if (init)
        {
            init = false;
            await startBattle();

        }
    }
    public delegate UniTask execStateDelegate(State state, StateArgs args);

    private async UniTask startBattle()
    {
        // BGM切り替え
        Player player = (Player)players.getActiveMember()[0];
        // player is the first living member of the player team, and every enemy task targets this
        // one actor.
        bgm.SetBGM(player);

        // バトル開始時にUIを反映
        await ui.ShowActors(player, enemies);
        Debug.Log("戦闘開始");
        await ui.ShowLog($"戦闘開始");

        var com = new COM();
        while (true)
        {
            // タスクのリストをセットする
            Timeline timeline = new Timeline();

            await ui.ShowActors(player, enemies);

            ui.timelineUI.ResetPosition();

            // 敵のタスクを登録する
            foreach (Enemy enemy in enemies.getActiveMember())
            {
                var enemyMinSp = enemy.skills.getMinSp();
                // time is the SP before paying, so earlier picks get larger times and run sooner.
                // Example: SP 15, cost 4 and no penalty give a task at time 15 and leave 11, so
                // the next pick queues at 11. Each action's penalty is charged on top of the next
                // action's cost.
                while (enemy.battleStatus.Sp >= enemyMinSp) //こいつはスキルの最小消費sp以上なら行動できる。
                {
                    enemy.skills.resetAdditionalCost();
                    var e = await com.selectAction(enemy, players, enemies);
                    var task = new Task(e.Item1, enemy, player, enemies, players);
                    Debug.Log($"{enemy.name} HP:{enemy.battleStatus.Hp} SP:{enemy.battleStatus.Sp} {task.action.name}");
                    task.time = enemy.battleStatus.Sp;
                    timeline.addTask(task);
                    enemy.battleStatus.Sp -= task.action.cost + enemy.battleStatus.costPenalty;
                    enemy.battleStatus.costPenalty = task.action.costPenalty;

                }
            }

            ui.timelineUI.locked = false;


            // プレイヤーのタスクを登録する
            Debug.Log($"行動選択 {player.battleStatus.Sp}");
            var minSp = player.skills.getMinSp();

            await ui.timelineUI.ResetAsync(player, timeline, 1);
            ui.infoUI.SetSpUI(player.battleStatus.Sp);
            while (player.battleStatus.Sp >= minSp)
            {
                player.skills.resetAdditionalCost();
                var e = await ui.SelectAction(player, enemies); // アクション選択
                var task = new Task(e.Item1, player, e.Item2, players, enemies); // プレイヤーがとるタスク
                Debug.Log($"{player.name} {player.battleStatus.Sp}: {task.action.name}");
                task.time = player.battleStatus.Sp;
                // addTask returns the index after sorting, so the UI inserts the entry at its
                // ordered slot.
                var taskNum = timeline.addTask(task); // タスクをタイムラインにセット
                await ui.timelineUI.Insert(task, taskNum);

                // This one action and user pair pays a fixed 3 SP instead of the action's cost;
                // the carried penalty still applies.
                if(task.action.name=="ごめんねダンス" && player.name=="駒草ひつじ")
                {
                    player.battleStatus.Sp -= 3 + player.battleStatus.costPenalty; // 消費SPを減らす
                }
                else
                {
                    player.battleStatus.Sp -= task.action.cost + player.battleStatus.costPenalty; // 消費SPを減らす
                }
                player.battleStatus.costPenalty = task.action.costPenalty;
                ui.infoUI.SetSpUI(player.battleStatus.Sp);
            }
            await ui.ShowLog("時間が動き出す！");

            // 前処理
            var tasksList = timeline.tasks.ToArray();
            // beforeExec runs for every queued task, whether its user is dead or alive, before any
            // task executes, over a copy of the list.
            for (var i = 0; i < tasksList.Length; i++)
            {
                var task = tasksList[i];
                ActionArgs actionArgs = new ActionArgs(task, timeline, ui);
                await task.action.beforeExec(actionArgs);
            }

            ui.timelineUI.locked = true;

            // 時間経過で行動が起こる
            foreach (Task task in timeline.tasks)
            {
                await ui.ShowActors(player, enemies);
                ActionArgs args = new ActionArgs(task, timeline, ui);

                // A task whose user died earlier in the turn is marked dead and skipped, so no
                // endTask hooks follow it.
                if (!task.user.isActive())
                {
                    ui.timelineUI.DeadAsync(task);
                    continue;
                }

                // A living player and a living enemy acting at the same time clash (相殺) instead of
                // executing.
                if (isSousai(timeline, task.time))
                {
                    ui.timelineUI.SousaiAsync(task);
                    await task.action.OnSousai(args);
                    continue;
                }

                ui.timelineUI.PickAsync(task); // タイムライン色変え

                if (task.action.effect)
                {
                    ui.ShowEffect((task.target, task.action));
                    
                }

                await ui.ShowLog($"Time: {task.time}\n {task.user.name} の {task.action.name} が発動！");

                // The target's liveness is checked only at execution, so a target killed by an
                // earlier task this turn makes this action do nothing.
                if (task.target.isActive())
                {
                    await task.action.exec(args);
                }
                else
                {
                    await ui.ShowLog($"{task.target.name}はもう死んでいる！");
                }
                // Runs after every task that got past the dead and clash checks, including ones
                // whose target was already dead.
                await execState(player, enemies, timeline, (state, stateArgs) => { return state.endTask(stateArgs); });


                ui.timelineUI.UnpickAsync(task); // この行動終了

            }

            // endTurn runs once after all tasks and before the win and loss checks, so a state can
            // still change the HP those checks read.
            await execState(player, enemies, timeline, (state, args) => { return state.endTurn(args); });

            await ui.ShowActors(player, enemies);

            // 敗北判定
            if (!player.isActive())
            {
                // Loss is checked first, so a turn that kills both the player and the last enemy
                // counts as a loss.
                bgm.gameoverBGM();
                await ui.ShowLog("YOU LOSE");
                moveToScene();
                ui.UIfinishBattle();       // 戦闘終了時に敵の5体分身UIを削除（非アクティブに）
                break;
            }
            // Five or more ChuState entries on the player end the battle as a win.
            int ChuState = 0;
            foreach (State s in player.battleStatus.states)
            {
                if (s.name == "ChuState")
                {
                    ChuState++;
                }
            }
            if (ChuState >= 5)
            {
                await ui.ShowLog("おどってないよるをしらない！WIN！");
                moveToScene();
                ui.UIfinishBattle();       // 戦闘終了時に敵の5体分身UIを削除（非アクティブに）
                break;
            }

            //敵殲滅判定
            if (enemies.getActiveMember().Count == 0)
            {
                await ui.ShowLog("YOU WIN");
                moveToScene();
                ui.UIfinishBattle();       // 戦闘終了時に敵の5体分身UIを削除（非アクティブに）
                break;
            }

            player.battleStatus.resetSp();

            foreach (var e in enemies.getActiveMember())
            {
                e.battleStatus.resetSp();
            }


        }
    }

    private void moveToScene()
    {
        SceneManager.LoadScene(targetSceneName);
    }

    /// <summary>
    /// Returns true only when a living member of each team has a task at this time, and the task
    /// being run counts itself. Example: a player task and an enemy task both at time 10 both
    /// clash, while two enemy tasks at time 10 run normally.
    /// </summary>
    bool isSousai(Timeline timeline, int time)
    {
        bool playerAction = false;
        bool enemyAction = false;

        foreach (var t in timeline.tasks)
        {
            if (t.time != time) continue; // 時間が違うのはノーカン
            if (t.user.isActive() == false) continue; // 死んでるのはSP回復しない

            if (players.isMember(t.user))
                playerAction = true;
            else if (enemies.isMember(t.user))
                enemyAction = true;
        }

        // 敵にもプレイヤーにも行動する奴がいたらSP回復しない
        return playerAction && enemyAction;
    }

    /// <summary>
    /// Runs the given hook on every state of the player, if alive, and of each living enemy, player
    /// first. It iterates copies of the state lists, so a hook may remove its own state.
    /// </summary>
    async UniTask execState(Player player, Team Enemies, Timeline timeline, execStateDelegate func)
    {
        if (player.isActive())
        {
            foreach (var state in player.battleStatus.states.ToArray())
            {
                StateArgs arg = new StateArgs(state, player, timeline, ui);
                await func(state, arg);
            }
        }

        foreach (Enemy enemy in enemies.getActiveMember())
        {
            foreach (var state in enemy.battleStatus.states.ToArray())
            {
                StateArgs arg = new StateArgs(state, enemy, timeline, ui);
                await func(state, arg);
            }
        }
    }
}
