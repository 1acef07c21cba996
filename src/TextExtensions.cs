/*
 * Extension that sets a UI Text's text, called as t.SetText(s).
 */
namespace RalveRo
{
    public static class TextExtensions
    {
        public static void SetText(this UnityEngine.UI.Text t, string s)
        {
            t.text = s;
        }
    }
}
