/*
 * Declares shared enums for font size steps, document ready state, selection type and popup
 * blocker level, plus an interface for searching text with direction, whole-word and case options.
 */
namespace Belnevan.MyWebBrowser2
{
    public enum FontSize
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        NA
    } 

    public interface SearchableBrowser
    {
        bool Search(string text, bool forward, bool matchWholeWord, bool matchCase);
    }

    public enum ReadyState
    {
        Uninitialized,
        Loading,
        Loaded,
        Interactive,
        Complete
    }


    public enum SelectionType
    {
        Text,
        Control,
        None
    }

    internal enum PopupBlockerFilterLevel
    {
        None,
        Low,
        Medium,
        High
    }
}
