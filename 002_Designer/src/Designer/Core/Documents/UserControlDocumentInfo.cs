using System;

namespace Designer.Core.Documents
{
    /// <summary>
    /// A user control of the project, known by a GUID.
    /// </summary>
    [Serializable]
    public class UserControlDocumentInfo : AbstractDocumentInfo
    {
        /// <summary>
        /// A user control read from the project file.
        /// </summary>
        public UserControlDocumentInfo()
        {
        }

        /// <summary>
        /// A new user control, not yet in the project file.
        /// </summary>
        public UserControlDocumentInfo(string id, string name)
            : base(name)
        {
            Id = id;
        }

        public string Id { get; set; }

        internal override void AcceptVisitor(IDocumentActivationHandler visitor)
        {
            visitor.VisitUserControl(this);
        }
    }
}
