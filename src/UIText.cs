/*
 * UI element that takes its Text component on creation and replaces the shown text through
 * SetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : UIElement
{
    public Text board;

    protected override void OnCreate()
    {
        base.OnCreate();

        board = this.GetComponent<Text>();
    }

    public void SetText(string words)
    {
        board.text = words;
    }
}
