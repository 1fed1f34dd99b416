using System;

namespace ViewersLib.Generic
{
    /// <summary>
    /// The text box of a text viewer, for selecting and copying its text from outside.
    /// </summary>
    public interface IRichBoxManager
    {
        event EventHandler SelectionTextChanged;
        void SelectAllText();
        void CopyText();
    }
}
