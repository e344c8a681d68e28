/*
 * Drives the battle screen's shared UI by looking up its panels by scene path in Start and passing
 * each request on to the matching component: action choice, log lines, effects, damage and heal
 * popups. ShowActors must run before damage or heal, because it stores the player and enemy team
 * and, on its first call, builds the per-enemy HP widgets in HpUIs that those methods look up.
 * Damage runs its log line and popup at the same time, while heal shows only a popup.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    UISelectAction selectActionUI;
    public UITimeline timelineUI;
    UILog logUI;
    UISwitch switchUI;
    Actors3D actors3D;
    private showEffect effect;
    UIDamage damageUI;
    UIHeal healUI;
    /// <summary>
    /// Panels hidden together by UIfinishBattle; filled in Start.
    /// </summary>
    private List<GameObject> allUI = new List<GameObject>();
    private Player player;
    private Team enemies;
    public InfoUI infoUI;
    private (int width, int height) screenData;
    private List<Actor> enemyList = new List<Actor>();
    private GameObject textObj;
    private Image HPBar;
    private TMP_Text PlayerNameSpace;
    private UISelectTarget selectTargetUI;
    /// <summary>
    /// Maps each enemy to the "mask" child of its HP widget; that child's parent is the whole
    /// widget, which is destroyed once the enemy is inactive.
    /// </summary>
    private Dictionary<Actor, Transform> HpUIs = new Dictionary<Actor, Transform>();

    public GameObject enemyHpUIPrefab;
    private RectTransform canvasRectTrans;
    /// <summary>
    /// Stays false until the first ShowActors builds the enemy widgets; it is also passed to every
    /// ChangeUIHPBar call.
    /// </summary>
    private bool firsttask;

    // Start is called before the first frame update
    void Start()
    {
        logUI = GameObject.Find("UI/Log").GetComponent<UILog>();
        textObj = GameObject.Find("SkillHelpUI");
        timelineUI = GameObject.Find("UI/Timeline").GetComponent<UITimeline>();
        selectActionUI = GameObject.Find("UI/SelectAction").GetComponent<UISelectAction>();
        selectTargetUI = GameObject.Find("UI/Target").GetComponent<UISelectTarget>();
        actors3D = GameObject.Find("3D").GetComponent<Actors3D>();
        effect = GameObject.Find("3D").GetComponent<showEffect>();
        damageUI = GameObject.Find("UI/Damage").GetComponent<UIDamage>();
        healUI = GameObject.Find("UI/Heal").GetComponent<UIHeal>();
        infoUI = GameObject.Find("UI/infoUI/HPUI").GetComponent<InfoUI>();
        HPBar = GameObject.Find("UI/infoUI/HPUI/HPbar").GetComponent<Image>();
        PlayerNameSpace = GameObject.Find("UI/infoUI/HPUI/Playernamespace").GetComponent<TMP_Text>();
        canvasRectTrans = GameObject.Find("UI").GetComponent<RectTransform>();

        // InfoUI gets its SP text reference here, not from its own setup.
        infoUI.SpUIText = GameObject.Find("UI/infoUI/PlayerCostUI").GetComponentInChildren<TMP_Text>();
        firsttask = false;


        textObj.SetActive(false);
        allUI.Add(GameObject.Find("UI/infoUI"));
        allUI.Add(GameObject.Find("UI/SelectAction"));
        allUI.Add(GameObject.Find("UI/Timeline"));
    }

    /// <summary>
    /// Completes only after the player has picked both an action and a target.
    /// </summary>
    public async UniTask<(Action action, Actor target)> SelectAction(Player player, Team enemies)
    {
        return await selectActionUI.SelectAction(player, enemies);
    }

    public async UniTask ShowLog(string logText)
    {

        await logUI.showLog(logText);

    }

    public void UIfinishBattle()
    {
        for (int i = 0; i < allUI.Count; i++)
        {
            allUI[i].SetActive(false);
        }
    }

    public async UniTask ShowEffect((Actor, Action) arg)
    {

        await effect.ActiveEffect(arg);
    }

    /// <summary>
    /// Nothing here actually waits; the completed task only lets callers await it like the other
    /// display steps.
    /// </summary>
    public async UniTask ShowActors(Player player, Team enemies)
    {
        await UniTask.CompletedTask;
        this.player = player;
        this.enemies = enemies;
        actors3D.showActors(player, enemies);
        selectTargetUI.setEnemies(enemies);

        // On the first call only: take the active enemies, fill in the player's name and HP bar,
        // and spawn one HP widget per enemy. Enemies with Size below 4 get it 1 unit above their
        // 3D position, larger ones 1.3 units.
        if (!firsttask)
        {
            enemyList = enemies.getActiveMember();
            PlayerNameSpace.SetText(player.name);
            infoUI.ChangeUIHPBar(HPBar, player.battleStatus.MaxHp, player.battleStatus.Hp, firsttask);

            foreach (var enemy in enemyList)
            {
                Vector3 enemyTransform = actors3D.getActorTransform(enemy);
                GameObject hpUI = Instantiate(enemyHpUIPrefab, this.transform);
                Debug.Log(enemy.battleStatus.Size);
                if (enemy.battleStatus.Size < 4)
                {
                    hpUI.transform.position = enemyTransform + new Vector3(0f, 1f, 0);
                }
                else
                {
                    hpUI.transform.position = enemyTransform + new Vector3(0f, 1.3f, 0);
                }
                HpUIs[enemy] = hpUI.transform.Find("mask").GetComponent<Transform>();
            }
            firsttask = true;
        }

        // Compares against the previous snapshot, so an enemy that has gone inactive since the
        // last call loses its widget.
        foreach (var enemy in enemyList)
        {
            if (!enemy.isActive())
            {
                Destroy(HpUIs[enemy].gameObject.transform.parent.gameObject);
            }
        }
        // Refreshing the snapshot afterwards keeps an already destroyed widget from being
        // destroyed again on the next call.
        enemyList = enemies.getActiveMember();

    }

    /// <summary>
    /// Both tasks are started before either is awaited, so the typed log line and the popup run
    /// together. The call ends when the slower of the two finishes.
    /// </summary>
    public async UniTask damage((Actor, int) tuple)
    {
        // Create tasks for ShowLog and ShowDamage
        var logTask = ShowLog($"{tuple.Item1.name}に{tuple.Item2}ダメージ");
        var damageTask = showDamage(tuple);

        // Wait for both tasks to complete
        await damageTask;
        await logTask;
    }

    /// <summary>
    /// Entries are shown one at a time, and each waits for both its log line and its popup. Three
    /// hits therefore take at least three one-second popups.
    /// </summary>
    public async UniTask damage(List<(Actor, int)> list)
    {
        string text = "";
        foreach (var tuple in list)
        {
            text = $"{tuple.Item1.name}に{tuple.Item2}ダメージ";
            var logTask = ShowLog(text);
            var damageTask = showDamage(tuple);
            // Wait for both tasks to complete
            await damageTask;
            await logTask;
        }
    }

    /// <summary>
    /// The player updates the main HP bar; any other actor must have an HpUIs entry from
    /// ShowActors, or the dictionary lookup throws. All damage popups share one label, shown for
    /// 1000 ms and then hidden.
    /// </summary>
    private async UniTask showDamage((Actor, int) tuple)
    {

        if (tuple.Item1 == player)
        {
            infoUI.ChangeUIHPBar(HPBar, tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp, firsttask);
        }
        else
        {
            infoUI.ChangeHPBar(HpUIs[tuple.Item1], tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp);
        }
        damageUI.SetActive(true);
        Vector3 myposition = actors3D.getActorTransform(tuple.Item1);
        damageUI.SetPosition(tuple.Item1, enemies, myposition);
        string text = tuple.Item2.ToString();
        damageUI.SetText(text);
        await UniTask.Delay(1000);
        damageUI.SetActive(false);
    }


    public async UniTask heal((Actor, int) tuple)
    {
        await showHeal(tuple);
    }
    /// <summary>
    /// Heals are shown one after another; unlike damage, no log line is written.
    /// </summary>
    public async UniTask heal(List<(Actor, int)> list)
    {
        foreach (var tuple in list)
        {
            await showHeal(tuple);
        }
    }
    private async UniTask showHeal((Actor, int) tuple)
    {
        Debug.Log($"{tuple.Item1.name}に{tuple.Item2}の回復");
        if (tuple.Item1 == player)
        {
            infoUI.ChangeUIHPBar(HPBar, tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp, firsttask);
        }
        else
        {
            infoUI.ChangeHPBar(HpUIs[tuple.Item1], tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp);
        }
        healUI.SetActive(true);
        // The returned position is not used; UIHeal places the popup from team order alone.
        actors3D.getActorTransform(tuple.Item1);
        healUI.SetPosition(tuple.Item1, enemies);
        string text = tuple.Item2.ToString();
        healUI.SetText(text);
        await UniTask.Delay(1000);
        healUI.SetActive(false);
    }
}
