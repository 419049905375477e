/*
 * Keeps placed references to user composite controls the same size as the controls they point to,
 * and grows document canvases to fit them. VisitUserControl recomputes one control's size and
 * walks up through every control that embeds it, so their sizes are recomputed too. It gathers all
 * such controls in resizedControls, then updates the matching references in every document.
 * VisitDocument instead refreshes all references in one document from the current control sizes.
 * Canvas growth is capped at 3000 in each direction and recorded on the document's undo stack.
 */
using System.Collections.Generic;
using Designer.Core.Documents;
using Designer.Core.Entity;

/// <summary>
/// Updates <see cref="Designer.Core.Entity.UserCompositControlReference"/> to be up-to-date
/// with <see cref="Designer.Core.Entity.UserCompositControl"/>.
/// </summary>
internal sealed class UserControlSynchronizer : IDocumentActivationHandler
{
    private ControlRepository controls;
    private DocumentManager documents;
    private Dictionary<string, UserCompositControl> resizedControls = new Dictionary<string, UserCompositControl>();
    public UserControlSynchronizer(ControlRepository controls, DocumentManager documents)
    {
        this.controls = controls;
        this.documents = documents;
    }

    public void VisitDocument(DocumentInfo document)
    {
        UpdateReferences(document.GetData());
    }

    public void VisitUserControl(UserControlDocumentInfo userControl)
    {
        // resizedControls collects every control whose size changed during this call; it is cleared so
        // results from earlier calls do not leak in.
        resizedControls.Clear();
        UserCompositControl control = controls.GetUserControlById(userControl.Id);
        UpdateControlSize(control);
        foreach (DocumentInfo item in documents.GetDocuments())
        {
            foreach (Element item2 in item.GetData().GetElementStore().GetElements())
            {
                UserCompositControlReference userCompositControlReference = item2 as UserCompositControlReference;
                // Only references to a control gathered during this call are updated; all others
                // keep their size.
                if (userCompositControlReference != null && resizedControls.TryGetValue(userCompositControlReference.Id, out UserCompositControl result))
                {
                    UpdateReference(result, userCompositControlReference, item.GetData());
                }
            }
        }
    }

    private void UpdateControlSize(UserCompositControl control)
    {
        // The size is read before UpdateSize so a change can be detected; an unchanged size stops
        // the walk here.
        double width = control.Width;
        double height = control.Height;
        control.UpdateSize();
        if (control.Width != width || control.Height != height)
        {
            resizedControls[control.Id] = control;
            Dictionary<string, UserCompositControl> dictionary = new Dictionary<string, UserCompositControl>();
            foreach (UserCompositControl item in controls.GetAllUserCompositControls())
            {
                if (control != item)
                {
                    // Each other control that holds a reference to this one has that reference
                    // resized inside its own document; the dictionary lists each such container
                    // once, even if it holds several references.
                    UserControlDocumentInfo documentInfoById = documents.FindUserControlById(item.Id);
                    DocumentState entity = documentInfoById.GetData();
                    foreach (Element item2 in item.Items)
                    {
                        UserCompositControlReference userCompositControlReference = item2 as UserCompositControlReference;
                        if (userCompositControlReference != null && userCompositControlReference.Id == control.Id)
                        {
                            UpdateReference(control, userCompositControlReference, entity);
                            dictionary[item.Id] = item;
                        }
                    }
                }
            }
            // Containers are recorded as resized before their own size is recomputed, so
            // VisitUserControl updates their references even if their size ends up unchanged; the
            // recursion carries the change further up.
            foreach (UserCompositControl value in dictionary.Values)
            {
                resizedControls[value.Id] = value;
                UpdateControlSize(value);
            }
        }
    }

    private void UpdateReference(UserCompositControl control, UserCompositControlReference reference, DocumentState state)
    {
        reference.Width = control.Width;
        reference.Height = control.Height;
        double width = state.GetCanvasWidth();
        double height = state.GetCanvasHeight();
        // Canvas width 1000 and a reference at X 900 with width 200 grow the canvas to 1100. At X
        // 2900 the right edge of 3100 passes 3000, so the canvas becomes 3000 and the reference
        // moves to X 2800. Height follows the same rule.
        if (reference.X + reference.Width > state.GetCanvasWidth())
        {
            if (reference.X + reference.Width <= 3000)
            {
                state.SetCanvasWidth(reference.X + reference.Width);
            }
            else
            {
                state.SetCanvasWidth(3000);
                reference.X = state.GetCanvasWidth() - reference.Width;
            }
        }
        if (reference.Y + reference.Height > state.GetCanvasHeight())
        {
            if (reference.Y + reference.Height <= 3000)
            {
                state.SetCanvasHeight(reference.Y + reference.Height);
            }
            else
            {
                state.SetCanvasHeight(3000);
                reference.Y = state.GetCanvasHeight() - reference.Height;
            }
        }
        // The SizeChange carries the canvas size from before this call and is pushed only if width
        // or height changed.
        if (width != state.GetCanvasWidth() || height != state.GetCanvasHeight())
        {
            state.GetUndoStack().Push(new SizeChange(width, height));
        }
    }

    public void UpdateReferences(DocumentState state)
    {
        foreach (Element item in state.GetElementStore().GetElements())
        {
            if (item is UserCompositControlReference userCompositControlReference)
            {
                UserCompositControl result = controls.GetUserControlById(userCompositControlReference.Id);
                // A reference whose control id the repository does not resolve is left as it is.
                if (result != null)
                {
                    UpdateReference(result, userCompositControlReference, state);
                }
            }
        }
    }
}
