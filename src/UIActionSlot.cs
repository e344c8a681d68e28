/*
 * Runs one command menu (attack, magic or item). Start gathers the child Buttons, wires each one's
 * click to UISelectAction.selectButton, and leaves them disabled with the canvas hidden.
 * setOptions later labels the buttons with actions and enables only those the player can pay for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIActionSlot : MonoBehaviour
{
    Canvas canvas;
    public List<Button> command;
    /// <summary>
    /// Filled in step with command; an entry is null when the child has no TextMeshProUGUI on
    /// itself.
    /// </summary>
    public List<TextMeshProUGUI> CommandText;
    Action action;
    /// <summary>
    /// HTML hex strings parsed in setOptions; if a string fails to parse, the text keeps its
    /// current color.
    /// </summary>
    public string ActiveColor = "#dfbc75";
    public string InactiveColor = "#555555";

    // Start is called before the first frame update
    public void Start()
    {
        UISelectAction category = GameObject.Find("SelectAction").GetComponent<UISelectAction>();
        command = new List<Button>();
        canvas = GetComponent<Canvas>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var childButton = transform.GetChild(i).GetComponent<Button>();
            var childText = transform.GetChild(i).GetComponent<TextMeshProUGUI>();
            Debug.Log(childText);
            // Only children that carry a Button become commands, so command indices count buttons,
            // not children.
            if (childButton)
            {
                childButton.onClick.AddListener(category.selectButton);
                childButton.interactable = false;
                command.Add(childButton);     // 追加
                CommandText.Add(childText);
            }
        }
        canvas.enabled = false;         // 初期状態では非表示

    }

    /// <summary>
    /// Button i gets slot[i], so slot may not have more entries than command. With limitSp 10, a
    /// cost-12 action is disabled and drawn in InactiveColor, while a cost-10 one is enabled.
    /// Buttons past slot.Count keep their earlier label and state.
    /// </summary>
    public void setOptions(List<Action> slot, int limitSp)
    {
        for (int i = 0; i < slot.Count; i++)
        {
            TMP_Text text = command[i].GetComponentInChildren<TMP_Text>();
            UIActionButton actionbutton = command[i].GetComponent<UIActionButton>();
            if (limitSp >= slot[i].cost)
            {
                command[i].interactable = true;
                if (ColorUtility.TryParseHtmlString(ActiveColor, out Color color))
                {
                    text.color = color;
                }
            }
            else
            {
                command[i].interactable = false;
                if (ColorUtility.TryParseHtmlString(InactiveColor, out Color color))
                {
                    text.color = color;
                }

            }
            text.text = slot[i].name;
            actionbutton.action = slot[i];
        }
    }

    public void setActive(bool active)
    {
        canvas.enabled = active;
    }


}
