using System;

namespace Designer.Core.Entity.Notes
{
    /// <summary>
    /// A note kept with a page.
    /// </summary>
    [Serializable]
    public class Note
    {
        public string Text { get; set; }
    }
}
