using System;

namespace Designer.Core.Documents
{
    /// <summary>
    /// A page of the project, numbered by the project.
    /// </summary>
    [Serializable]
    public class DocumentInfo : AbstractDocumentInfo
    {
        /// <summary>
        /// A page read from the project file.
        /// </summary>
        public DocumentInfo()
        {
        }

        /// <summary>
        /// A new page, not yet in the project file.
        /// </summary>
        public DocumentInfo(int id, string name)
            : base(name)
        {
            Id = id;
        }

        public int Id { get; set; }

        internal override void AcceptVisitor(IDocumentActivationHandler visitor)
        {
            visitor.VisitDocument(this);
        }
    }
}
