using System;
using System.Collections.Generic;

namespace Designer.Core.Documents
{
    /// <summary>
    /// The index of the project's user controls, written to the project file.
    /// </summary>
    [Serializable]
    public class UserControlsInfoList
    {
        public UserControlsInfoList()
            : this(new List<UserControlDocumentInfo>())
        {
        }

        public UserControlsInfoList(List<UserControlDocumentInfo> userControls)
        {
            UserControls = userControls;
        }

        public List<UserControlDocumentInfo> UserControls { get; set; }
    }
}
