/*
 * Shows the shared skill help panel with an action's SP cost and help text while its button is
 * selected, and hides it again on deselect. UIActionSlot.setOptions assigns the action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIActionButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    /// <summary>
    /// Set by UIActionSlot.setOptions; OnSelect reads cost and help from it.
    /// </summary>
    public Action action;
    private GameObject textObj;
    private TMPro.TMP_Text textMeshProText;
    private TMPro.TMP_Text skillname;
    private RectTransform textRectTransform;
    private Coroutine displayCoroutine;
    private float displaySpeed = 0.05f;
    private float displayTimer = 0.5f;
    private Animator anim;
    private bool isDisplaying = false;


    void Start()
    {

        textObj = GameObject.Find("UI/SelectAction/SkillHelpUI");
        textMeshProText = textObj.GetComponentInChildren<TMPro.TMP_Text>();
        textRectTransform = textMeshProText.GetComponent<RectTransform>();
        textMeshProText.overflowMode = TMPro.TextOverflowModes.Overflow; // Set overflow mode to Overflow
        anim = GameObject.Find("UI/SelectAction/SkillHelpUI").GetComponent<Animator>();

    }


    public void OnSelect(BaseEventData eventData)
    {
        // The label is read on each select, so a button whose label is empty opens no help panel.
        skillname = gameObject.GetComponentInChildren<TMPro.TMP_Text>();
        // Display the help text when the button is selected
        if (textMeshProText != null && skillname.text != "")
        {
            textObj.SetActive(true);
            string textToDisplay = $"消費SP{action.cost}。" + action.help;
            textMeshProText.text = textToDisplay;
        }

    }

    public void OnDeselect(BaseEventData eventData)
    {
        // Hide the help text when the button is deselected
        textMeshProText.text = "";
        textObj.SetActive(false);
    }

}
