using UnityEngine;

/// <summary>
/// Toggles the category row between shown and hidden; isVisible tracks the state since it starts
/// shown.
/// </summary>
public class UISwitch : MonoBehaviour
{
    bool isVisible = true;
    GameObject category;

    // Start is called before the first frame update
    void Start()
    {
        category = GameObject.Find("UI/SelectAction/Category");
    }

    /// <summary>
    /// UI表示切替
    /// </summary>
    void categorySwitch()
    {
        if (isVisible)
        {
            category.SetActive(false);
            isVisible = !isVisible;
        }
        else
        {
            category.SetActive(true);
            isVisible = !isVisible;
        }
    }
}
