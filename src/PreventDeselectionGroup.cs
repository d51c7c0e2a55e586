using UnityEngine;
using UnityEngine.EventSystems;

public class PreventDeselectionGroup : MonoBehaviour
{
    private EventSystem evt;
    private GameObject sel;
    // Start is called before the first frame update
    void Start()
    {
        evt = EventSystem.current;
    }

    // Update is called once per frame
    void Update()
    {
        // Remembers the last non-null selection so it can be restored when a click on empty space
        // clears it.
        if(evt.currentSelectedGameObject != null && evt.currentSelectedGameObject != sel)
        {
            sel = evt.currentSelectedGameObject;
            }
        else if(sel != null && evt.currentSelectedGameObject == null )
        {
            // Selecting again at once keeps gamepad and keyboard navigation working.
            evt.SetSelectedGameObject(sel);
        }
    }
}
