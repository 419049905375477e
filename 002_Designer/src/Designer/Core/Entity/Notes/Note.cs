using System;

namespace Designer.Core.Entity.Notes
{
    /// <summary>
    /// A note kept with a page.
    /// </summary>
    [Serializable]
    public class Note
    {
        /// <summary>
        /// Empty until the note is typed in, so the exports read a new note as empty text.
        /// </summary>
        public string Text { get; set; } = string.Empty;
    }
}
