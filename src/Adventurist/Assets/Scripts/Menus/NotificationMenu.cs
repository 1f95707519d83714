/*
 * Shows a one-off message and runs an optional callback when it is dismissed. DismissNotification
 * clears onDismiss before invoking it, so a callback that opens a new notification keeps that new
 * callback, and no callback runs twice.
 */
using System;
using UnityEngine.UI;

public class NotificationMenu : BasicMenu
{
    public Text messageText;
    public Action onDismiss;

    public void ShowNotification(string message, Action onDismiss)
    {
        messageText.text = message;
        this.onDismiss = onDismiss;
        ShowMenu();
    }

    public void DismissNotification()
    {
        HideMenu();
        Action action = onDismiss;
        onDismiss = null;
        if (action != null)
        {
            action();
        }
    }
}
