// Stand-in for Mobile Native Popups' dialog: a shown popup prints itself and stays open until one of its buttons is pressed.
using System.Collections.Generic;
using UnityEngine;

public class MNPopup
{
    public delegate void MNPopupAction();

    static readonly List<MNPopup> openPopups = new List<MNPopup>();

    // The popups shown and not yet pressed, oldest first.
    public static IReadOnlyList<MNPopup> open { get { return openPopups; } }

    public readonly string title, message;
    readonly List<string> buttons = new List<string>();
    readonly List<MNPopupAction> actions = new List<MNPopupAction>();
    MNPopupAction dismissListener;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public IReadOnlyList<string> buttonNames { get { return buttons; } }

    public MNPopup AddAction(string title, MNPopupAction action)
    {
        buttons.Add(title);
        actions.Add(action);
        return this;
    }

    public MNPopup AddDismissListener(MNPopupAction listener)
    {
        dismissListener = listener;
        return this;
    }

    public void Show()
    {
        openPopups.Add(this);
        Debug.Log("[popup] " + title + " | " + message + " [buttons: " + string.Join(", ", buttons) + "]");
    }

    // Presses a button of the newest open popup that has it: runs its action and closes the popup
    // (which dismisses it). False where no open popup has that button.
    public static bool Press(string button)
    {
        for (int i = openPopups.Count - 1; i >= 0; i--)
        {
            MNPopup p = openPopups[i];
            int b = p.buttons.FindIndex(n => string.Equals(n, button, System.StringComparison.OrdinalIgnoreCase));
            if (b < 0) continue;
            openPopups.RemoveAt(i);
            Debug.Log("[popup] pressed " + p.buttons[b] + " on " + p.title + " | " + p.message);
            if (p.actions[b] != null) p.actions[b]();
            if (p.dismissListener != null) p.dismissListener();
            return true;
        }
        return false;
    }
}
