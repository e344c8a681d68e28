/*
 * Shows a heal number as a text label that starts disabled, placed above an enemy by its order
 * among active members or at a fixed point otherwise.
 */
using TMPro;
using UnityEngine;

public class UIHeal : MonoBehaviour
{
    TMP_Text tMP_Text;

    void Awake()
    {
        tMP_Text = GetComponent<TMP_Text>();
        tMP_Text.enabled = false;

    }

    public void SetText(string text)
    {
        tMP_Text.text = text;
    }

    public void SetActive(bool active)
    {
        tMP_Text.enabled = active;
    }

    public void SetPosition(Actor actor, Team enemies)
    {
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        if (enemies.isMember(actor))
        {
            int index = enemies.getActiveMember().IndexOf(actor);
            // Slots are 200 units apart, and index 2 sits at x 0: index 0 gives x -400, index 3
            // gives x 200.
            rectTransform.localPosition = new Vector3((index - 2) * 200, 300, 0);
        }
        else
        {
            rectTransform.localPosition = new Vector3(-400f, -100f, 0);
        }
    }


}
