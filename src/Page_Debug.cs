/*
 * Keeps a rolling, timestamped debug log in one text label, trimmed to about DisplayCount lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

using UI_Script;


//==================================================
//디버그
//==================================================

public class Page_Debug : UI_Page
{

    [SerializeField] Text Label_Debug;

    [SerializeField] private int DisplayCount = 5;



	// Use this for initialization
    protected override void OnInitComplete()
    {


    }

    public void AddLine(string Text)
    {

        var matches = Regex.Matches(Label_Debug.text, "\n");

        // With DisplayCount 5 and five newlines already present, the oldest line is cut through
        // its newline before the new one is appended; at most one line is cut per call.
        if (DisplayCount <= matches.Count)
        {
            Label_Debug.text = Label_Debug.text.Remove(0, Label_Debug.text.IndexOf("\n")+1);
        }

        Label_Debug.text += System.DateTime.Now.ToLongTimeString() + " : " + Text + "\n";
    }


}
