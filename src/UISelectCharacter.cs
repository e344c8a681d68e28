/*
 * Shows the first child's Image while this object is selected and hides it on deselect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class UISelectCharacter : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    private Image selectImage;

    private void Start()
    {
        // GetChild(0) requires at least one child; the null checks cover events before Start runs
        // or a child with no Image.
        selectImage = transform.GetChild(0).GetComponent<Image>();
    }
    public void OnSelect(BaseEventData eventData)
    {
        if (selectImage != null)
        {
            selectImage.enabled = true;
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (selectImage != null)
        {
            selectImage.enabled = false;
        }
    }
}
