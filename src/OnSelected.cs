/*
 * Makes hovering a UI element select it, and turns each selection into a call on the UIManager
 * singleton. That call either places the shared highlighter on this object with
 * cardHighlighterState, or hides the highlighter when ForceHighlighterToBeIgnored is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnSelected : MonoBehaviour, ISelectHandler, IPointerEnterHandler 
{
    public CardHighlighterState cardHighlighterState;
    public bool ForceHighlighterToBeIgnored;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Skipped on any frame where the left mouse button went down or up, so only plain hovering
        // changes the selection.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            return;
        }

        EventSystem.current.SetSelectedGameObject(this.gameObject);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            return;
        }
        
        if(!ForceHighlighterToBeIgnored)
        {
            Singleton<UIManager>.Instance.PlaceUIHighlighter(this.gameObject, cardHighlighterState);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUIHighlighter();
        }
    }

    
    /// <summary>
    /// Same result as OnSelect but without the mouse-button check, so callers can move the
    /// highlighter whatever the input state.
    /// </summary>
    public void ForceHighlightSelect()
    {
        if(!ForceHighlighterToBeIgnored)
        {
            Singleton<UIManager>.Instance.PlaceUIHighlighter(this.gameObject, cardHighlighterState);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUIHighlighter();
        }
    }
}
