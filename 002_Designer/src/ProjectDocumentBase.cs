/*
 * Base for exporters that write one or several documents to a file. Each instance builds one
 * DocumentView from the image store and control repository and applies its background pattern
 * once, at construction.
 */
using System.Collections.Generic;

using Designer.Core.Documents;

abstract class ProjectDocumentBase
{
    protected readonly DocumentView documentService;

    public abstract void ExportDocument(AbstractDocumentInfo documentInfo, string fileName);

    public abstract void ExportDocuments(IEnumerable<DocumentInfo> documentsInfo, string fileName);

    public ProjectDocumentBase(ImageStore imageStore, ControlRepository controlRepository)
    {
        documentService = new DocumentView(imageStore, controlRepository);
        documentService.ApplyBackgroundPattern();
    }
}
