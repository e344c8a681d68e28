/*
 * Runs the action menu. SelectAction fills the attack, magic and item slots from the player's
 * lists, enables the category buttons, and waits until a command click reaches selectButton, which
 * records the action and sets methodCompleted. It then hides the menu and pairs the action with
 * whatever enemy UISelectTarget points at in that moment. Category methods open one slot and lock
 * the categories; Escape reverses this.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using TMPro;

public class UISelectAction : MonoBehaviour
{

    Canvas canvas;
    UISelectTarget target;
    Canvas category;
    UIActionSlot attack;
    UIActionSlot magic;
    UIActionSlot item;
    GameObject esc;
    GameObject HP;
    GameObject playercostUI;
    int cost;
    private Action action;
    public GameObject currentbutton;
    /// <summary>
    /// Reset at the start of SelectAction and set only by selectButton; waitbutton polls it.
    /// </summary>
    public bool methodCompleted = false;
    private Player player;
    private Team team;

    // Start is called before the first frame update
    void Start()
    {
        canvas = gameObject.GetComponent<Canvas>();
        playercostUI = GameObject.Find("UI/infoUI/PlayerCostUI");
        target = GameObject.Find("Target").GetComponent<UISelectTarget>();
        category = GameObject.Find("UI/SelectAction/Category").GetComponent<Canvas>();
        attack = GameObject.Find("UI/SelectAction/Attack").GetComponent<UIActionSlot>();
        magic = GameObject.Find("UI/SelectAction/Magic").GetComponent<UIActionSlot>();
        item = GameObject.Find("UI/SelectAction/Item").GetComponent<UIActionSlot>();
        esc = GameObject.Find("UI/SelectAction/EscBack");
        canvas.enabled = false;               // 初期状態では非表示
        esc.SetActive(false);
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so this reset repeats until Escape is
        // released.
        if (Input.GetKey("escape"))
        {
            attack.setActive(false);
            magic.setActive(false);
            item.setActive(false);
            esc.SetActive(false);

            foreach (Button childButton in category.GetComponentsInChildren<Button>())
            {
                childButton.interactable = true;
            }

            // Focus returns to the category child named "攻撃", so that name must exist under
            // Category.
            EventSystem.current.SetSelectedGameObject(category.transform.Find("攻撃").gameObject);
        }
    }

    /// <summary>
    /// Disabling the category buttons keeps keyboard focus inside the open slot; its first button
    /// gets focus so arrow keys can move through it.
    /// </summary>
    public void selectAtack()
    {
        attack.setActive(true);
        magic.setActive(false);
        item.setActive(false);
        esc.SetActive(true);

        foreach (Button childButton in category.gameObject.GetComponentsInChildren<Button>())
        {
            childButton.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(attack.gameObject.GetComponentInChildren<Button>().gameObject);
        return;
    }

    void returnAtack()
    {
        attack.setActive(false);
        return;
    }

    public void selectMagic()
    {
        magic.setActive(true);
        attack.setActive(false);
        item.setActive(false);
        esc.SetActive(true);

        foreach (Button childButton in category.gameObject.GetComponentsInChildren<Button>())
        {
            childButton.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(magic.gameObject.GetComponentInChildren<Button>().gameObject);
        return;
    }

    void returnMagic()
    {
        magic.setActive(false);
        return;
    }

    public void selectItem()
    {
        item.setActive(true);
        attack.setActive(false);
        magic.setActive(false);
        esc.SetActive(true);

        foreach (Button childButton in category.gameObject.GetComponentsInChildren<Button>())
        {
            childButton.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(item.gameObject.GetComponentInChildren<Button>().gameObject);
        return;
    }

    void returnItem()
    {
        item.setActive(false);
        return;
    }

    /// <summary>
    /// Reads the action from the currently selected object, so it relies on the clicked command
    /// having focus. It then closes all slots.
    /// </summary>
    public void selectButton()
    {
        currentbutton = EventSystem.current.currentSelectedGameObject;
        UIActionButton button = currentbutton.GetComponentInChildren<UIActionButton>();
        action = button.action;
        cost = action.cost;
        attack.setActive(false);
        magic.setActive(false);
        item.setActive(false);
        esc.SetActive(false);

        methodCompleted = true;
    }

    /// <summary>
    /// Unlocks the categories, focuses the first one, and suspends until selectButton has set
    /// methodCompleted.
    /// </summary>
    async UniTask waitbutton()
    {
        foreach (Button childButton in category.GetComponentsInChildren<Button>())
        {
            childButton.interactable = true;
        }
        EventSystem.current.SetSelectedGameObject(category.transform.Find("攻撃").gameObject);

        await new WaitUntil(() => methodCompleted);//入力できるまで待つ
    }


    /// <summary>
    /// 行動を選択する非同期メソッド
    /// </summary>
    public async UniTask<(Action action, Actor target)> SelectAction(Player player, Team enemies)
    {

        methodCompleted = false;
        canvas.enabled = true;
        // All three slots are checked against the same current SP; items are drawn from
        // player.items rather than skills.
        attack.setOptions(player.skills.getList(ActionType.Attack), player.battleStatus.Sp);
        magic.setOptions(player.skills.getList(ActionType.Magic), player.battleStatus.Sp);
        item.setOptions(player.items.getList(ActionType.Item), player.battleStatus.Sp);

        await waitbutton();

        canvas.enabled = false;
        esc.SetActive(false);
        // selectTarget converts the cursor into an allMember index, so the target may be any
        // roster entry that the cursor logic picked.
        return (action, enemies.allMember[target.selectTarget()]);          // 戻り値：ターゲット

    }
}
