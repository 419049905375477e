using System;
using System.Collections.Generic;
using Designer.Core.Documents;

namespace Designer.Core.Entity
{
    /// <summary>
    /// The pages and user controls of one project file, with the index lists written for them.
    /// </summary>
    public class Project
    {
        public Project()
            : this(new DocumentsInfoList(), new UserControlsInfoList())
        {
        }

        public Project(DocumentsInfoList documentsInfo, UserControlsInfoList userControlsInfo)
        {
            DocumentsInfoList = documentsInfo;
            UserControlsInfoList = userControlsInfo;
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// A project of the single-page format, holding that page.
        /// </summary>
        public Project(DocumentInfo document)
            : this()
        {
            Add(document);
        }

        public DocumentsInfoList DocumentsInfoList { get; private set; }
        public UserControlsInfoList UserControlsInfoList { get; private set; }

        public List<DocumentInfo> DocumentsInfo
        {
            get { return DocumentsInfoList.Documents; }
        }

        public List<UserControlDocumentInfo> UserControlsInfo
        {
            get { return UserControlsInfoList.UserControls; }
        }

        /// <summary>
        /// Set when the file was read in an older format; it is rewritten at the next save.
        /// </summary>
        public bool NeedUpgrade { get; set; }

        /// <summary>
        /// Tells the clipboard whether a paste comes from this project.
        /// </summary>
        public Guid Guid { get; private set; }

        public void Add(DocumentInfo document)
        {
            DocumentsInfo.Add(document);
        }

        public void Add(UserControlDocumentInfo userControl)
        {
            UserControlsInfo.Add(userControl);
        }

        public void Delete(DocumentInfo document)
        {
            DocumentsInfo.Remove(document);
        }

        public void Delete(UserControlDocumentInfo userControl)
        {
            UserControlsInfo.Remove(userControl);
        }
    }
}
