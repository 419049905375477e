using System.Collections.Generic;
using System.Windows;
using Designer.Core.Documents;
using Designer.Core.Entity;

/// <summary>
/// The project's user controls as their references see them, by id: what each is made of and
/// which controls it places.
/// </summary>
internal sealed class ControlRepository
{
    private Dictionary<string, UserCompositControl> controls = new Dictionary<string, UserCompositControl>();

    /// <summary>
    /// Builds the view of a reference: a panel of the referenced control's elements, each at its
    /// place. A reference to a control that is not here shows an empty panel; a new reference,
    /// not yet sized, takes the size of its control.
    /// </summary>
    public FrameworkElement CreateReferenceView(ElementControlFactory factory, UserCompositControlReference reference)
    {
        AbsolutePanel panel = new AbsolutePanel();
        panel.Width = reference.Width;
        panel.Height = reference.Height;
        UserCompositControl control = GetUserControlById(reference.Id);
        if (control != null)
        {
            if (reference.Width == 0 && reference.Height == 0)
            {
                panel.Width = control.Width;
                panel.Height = control.Height;
            }
            foreach (Element element in control.Items)
            {
                panel.PlaceElement(factory.CreateControl(element), element.X, element.Y, element.Width, element.Height);
            }
        }
        return panel;
    }

    /// <summary>
    /// The control reads the elements of the document's current state.
    /// </summary>
    public void Add(UserControlDocumentInfo info)
    {
        controls[info.Id] = new UserCompositControl(info.Id, info.GetData().GetElementStore().GetElements());
    }

    /// <summary>
    /// Follows the document to its current state, after it was read again from the project file.
    /// </summary>
    public void Update(UserControlDocumentInfo info)
    {
        UserCompositControl control = GetUserControlById(info.Id);
        if (control != null)
        {
            control.Items = info.GetData().GetElementStore().GetElements();
        }
    }

    public void Clear()
    {
        controls.Clear();
    }

    public bool ContainsDocument(string id)
    {
        return controls.ContainsKey(id);
    }

    /// <summary>
    /// Whether the control places the referenced one, directly or through the controls it places.
    /// </summary>
    public bool ContainsReference(string id, string referencedId)
    {
        UserCompositControl control = GetUserControlById(id);
        if (control == null)
        {
            return false;
        }
        foreach (Element element in control.Items)
        {
            UserCompositControlReference reference = element as UserCompositControlReference;
            if (reference != null && (reference.Id == referencedId || ContainsReference(reference.Id, referencedId)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether a reference to the control may be placed among a page's elements: not in the
    /// control itself nor in a control it places (a control here reads its page's elements), whose
    /// view would then place itself without end. The insert path refuses the same
    /// (WorkspaceController).
    /// </summary>
    public bool CanPlace(string id, IEnumerable<Element> page)
    {
        foreach (UserCompositControl control in controls.Values)
        {
            if (control.Items == page && (control.Id == id || ContainsReference(id, control.Id)))
            {
                return false;
            }
        }
        return ContainsDocument(id);
    }

    public UserCompositControl GetUserControlById(string id)
    {
        UserCompositControl control;
        controls.TryGetValue(id, out control);
        return control;
    }

    public IEnumerable<UserCompositControl> GetAllUserCompositControls()
    {
        return controls.Values;
    }

    /// <summary>
    /// Forgets a deleted control.
    /// </summary>
    public void Remove(string id)
    {
        controls.Remove(id);
    }
}
