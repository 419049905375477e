using System;
using System.Collections.Generic;

namespace Designer.Core.Documents
{
    /// <summary>
    /// The index of the project's pages, written to the project file.
    /// </summary>
    [Serializable]
    public class DocumentsInfoList
    {
        public DocumentsInfoList()
            : this(new List<DocumentInfo>())
        {
        }

        public DocumentsInfoList(List<DocumentInfo> documents)
        {
            Documents = documents;
        }

        public List<DocumentInfo> Documents { get; set; }
    }
}
