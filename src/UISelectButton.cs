/*
 * Turns a highlight image (the button's second child) on while the button is selected and off when
 * it is deselected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISelectButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    Image selectImage;

    void Start()
    {
        selectImage = this.transform.GetChild(1).GetComponent<Image>();//子オブジェクトを取得している
    }

    public void OnSelect(BaseEventData eventData)
    {
        selectImage.enabled = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        selectImage.enabled = false;
    }
}
