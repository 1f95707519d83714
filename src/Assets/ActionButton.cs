/*
 * Forwards pointer press and release on a UI element to two assignable callbacks; an unassigned
 * callback is skipped, so either one may stay null.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ActionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Action actionOnDown;
    public Action actionOnUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (actionOnDown != null)
        {
            actionOnDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (actionOnUp != null)
        {
            actionOnUp();
        }
    }
}
