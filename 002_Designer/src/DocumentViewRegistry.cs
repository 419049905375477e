/*
 * Maps each document info to the view model created for it. CreateView replaces any earlier view
 * stored for the same info. GetView returns null when none exists, and GetLastView takes the final
 * value in the dictionary's enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using Designer.Core.Documents;

sealed class DocumentViewRegistry
{
    private Dictionary<AbstractDocumentInfo, DocumentViewModel> additionalWindows = new Dictionary<AbstractDocumentInfo, DocumentViewModel>();

    public IEnumerable<AbstractDocumentInfo> GetDocuments()
    {
        return additionalWindows.Keys;
    }

    public DocumentViewModel CreateView(AbstractDocumentInfo info)
    {
        var additionalWindow = new DocumentViewModel(info);
        additionalWindow.Name = info.Name;
        additionalWindows[info] = additionalWindow;
        return additionalWindow;
    }

    public void RemoveView(AbstractDocumentInfo info)
    {
        additionalWindows.Remove(info);
    }

    public DocumentViewModel GetView(AbstractDocumentInfo info)
    {
        DocumentViewModel window = null;
        additionalWindows.TryGetValue(info, out window);
        return window;
    }

    public DocumentViewModel GetLastView()
    {
        // After removals, the dictionary's enumeration order need not match the order in which
        // views were created.
        if (additionalWindows.Values.Count > 0)
        {
            return additionalWindows.Values.Last();
        }
        else
        {
            return null;
        }
    }
}
