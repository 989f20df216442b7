using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text field typed with the on-screen keyboard. text holds the entry and shows in label; Done,
/// called when the keyboard closes, and SetText, for a name filled in by the game, tell the done
/// callbacks that the entry is complete.
/// </summary>
public class OnScreenKeyboardField : MonoBehaviour
{
    public Text label;

    private string entry = string.Empty;
    private event Action DoneAction;

    public string text
    {
        get
        {
            return entry;
        }
        set
        {
            entry = value;
            label.text = value;
        }
    }

    public void SetText(string text)
    {
        this.text = text;
        Done();
    }

    public void Done()
    {
        if (DoneAction != null)
        {
            DoneAction();
        }
    }

    public void AddDoneCallback(Action callback)
    {
        DoneAction += callback;
    }

    public void RemoveDoneCallback(Action callback)
    {
        DoneAction -= callback;
    }
}
