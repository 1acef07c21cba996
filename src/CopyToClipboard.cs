/*
 * Extension method that puts a string on the clipboard through a TextEditor.
 */
using UnityEngine;

public static class CopyToClipboard {
    public static void CopyToClip (this string s) {
        TextEditor te = new TextEditor ();
        te.text = s;
        te.SelectAll ();
        te.Copy ();
    }
}
