using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// The format stamp a project file carries.
    /// </summary>
    [Serializable]
    public class Version
    {
        /// <summary>
        /// The format this build writes.
        /// </summary>
        public const int Current = 9;

        public int DocumentFormatVersion { get; set; }
    }
}
