/*
 * Moves keyboard focus through this object's child Selectables when Tab is pressed, wrapping from
 * the last back to the first. Start caches the Selectables in the order GetComponentsInChildren
 * returns them. Each frame, Update reads the event system's current selection and, on Tab, syncs
 * the index to it before advancing. moveToNextSelectedGameObject then focuses the chosen item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TabNavigation : MonoBehaviour
{
    EventSystem system;
    IList<Selectable> items;
    int indexOfGameObject;

    void Start()
    {
        items = GetComponentsInChildren<Selectable>();
        system = EventSystem.current;
        // -1 means nothing is focused, so the first Tab lands on items[0].
        indexOfGameObject = -1;
    }

    private void moveToNextSelectedGameObject(Selectable nextSelectedGameObject)
    {
        Button buttonNextSelectedGameObject = nextSelectedGameObject.GetComponent<Button>();
        InputField inputFieldNextSelectedGameObject = nextSelectedGameObject.GetComponent<InputField>();

        if (inputFieldNextSelectedGameObject != null)
        {
            // Sending a pointer click activates the input field for typing rather than only
            // highlighting it.
            inputFieldNextSelectedGameObject.OnPointerClick(new PointerEventData(system));
        }
        else if (buttonNextSelectedGameObject != null)
        {
            buttonNextSelectedGameObject.OnSelect(new PointerEventData(system));
        }

        system.SetSelectedGameObject(nextSelectedGameObject.gameObject, new BaseEventData(system));
    }

    void Update()
    {
        GameObject currentSelectedGameObject = system.currentSelectedGameObject;

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if(currentSelectedGameObject == null)
            {
                indexOfGameObject = -1;
            }
            else
            {
                Selectable currentSelectedComponent = currentSelectedGameObject.GetComponent<Selectable>();
                // IndexOf gives -1 when the selection is not among the cached items, so the step
                // below moves to items[0].
                int index = items.IndexOf(currentSelectedComponent);

                if (indexOfGameObject != index)
                {
                    indexOfGameObject = index;
                }
            }

            // Wraps around: with 3 items, index 2 goes back to 0.
            if (indexOfGameObject == items.Count - 1)
            {
                indexOfGameObject = 0;
                Selectable startSelectedGameObject = items[0];
                moveToNextSelectedGameObject(startSelectedGameObject);
            }
            else
            {
                indexOfGameObject += 1;
                Selectable nextSelectedGameObject = items[indexOfGameObject];
                moveToNextSelectedGameObject(nextSelectedGameObject);
            }
        }

        // This uses the selection read before this frame's Tab handling, so the next Tab after
        // focus is lost starts again from the first item.
        if(currentSelectedGameObject == null)
        {
            indexOfGameObject = -1;
        }
    }
}
