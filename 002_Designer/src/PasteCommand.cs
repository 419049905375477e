/*
 * Pastes the clipboard onto the design surface. A bitmap is added to the image cache and placed as
 * a single packed Image element. Otherwise the designer's own clipboard format is read, and its
 * entities become element copies through a converter chosen by whether the data came from this
 * project. Whatever gets placed is put into new groups, selected through the interaction tool
 * installed at the start, and pushed to the undo manager as one batch. Whether the command is
 * available depends only on what the clipboard holds, and its change notifications come from the
 * window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Designer.Core.Entity;
using Designer.Core.Collection;
using Designer.Properties;
using System.Collections.Generic;

internal sealed class PasteCommand : ICommand
{
    private DesignSurface designerControl;
    private IRequerySource window;

    public PasteCommand(DesignSurface designer, IRequerySource window)
    {
        this.designerControl = designer;
        this.window = window;
    }

    #region ICommand members

    public void Execute(object parameter)
    {
        ElementPlacer com = new ElementPlacer(designerControl);
        // Stays null when nothing is placed, which skips the grouping, selection and undo step at
        // the end.
        ListE<Element> collection = null;
        CanvasInteraction command = new CanvasInteraction(designerControl);
        // The fresh interaction tool is installed before placing so the same instance can select
        // the pasted elements afterwards.
        designerControl.SetCurrentTool(command);

        // An image on the clipboard takes precedence: designer data is read only when no image is
        // present.
        if (Clipboard.ContainsImage())
        {
            BitmapSource bitmap = ClipboardImageReader.GetClipboardImage();
            if (bitmap != null)
            {
                // The element refers to the cached bitmap by the name the cache returns and takes
                // the bitmap's width and height as its size.
                string name = designerControl.ImageCache().AddBitmap(bitmap);
                Image image = new Image();
                image.Path = name;
                image.Place = Image.ImagePlace.Pack;
                image.Width = bitmap.Width;
                image.Height = bitmap.Height;
                collection = com.PlaceElements(new ListE<Element> { image }, null);
            }
        }
        else
        {
            IDataObject ido = Clipboard.GetDataObject();
            if (ido != null)
            {
                DesignerClipboardData data = ido.GetData(StringTable.ResolveString(-1319277769)) as DesignerClipboardData;
                if (data != null)
                {
                    IElementConverter creator;
                    // A different project GUID sends entities through ImageClipboardConverter, and
                    // a matching one through SameProjectPasteStrategy.
                    if (data.ProjectGUID != designerControl.ProjectGuid())
                    {
                        creator = new ImageClipboardConverter(designerControl);
                    }
                    else
                        creator = new SameProjectPasteStrategy(designerControl);

                    List<Element> collctn = new List<Element>();

                    // Each paste places copies: in this process the clipboard gives back the very
                    // objects it holds, so pasting twice would put one element on the page twice.
                    foreach (object obj in data.Entities)
                    {
                        // Control references bypass the converter. They are kept only if the user
                        // controls contain that document and the page is neither that control nor one
                        // it places, and are dropped silently otherwise.
                        UserCompositControlReference refrence = obj as UserCompositControlReference;
                        if (refrence != null)
                        {
                            if (designerControl.UserControls().CanPlace(refrence.Id, designerControl.ElementEditor().GetElements()))
                                collctn.Add(refrence.Clone());
                        }
                        else
                        {
                            Element element = creator.ToElement(obj);
                            if (element != null)
                                collctn.Add(element.Clone());
                        }
                    }
                    // PlaceElements is skipped for an empty list, so a paste whose entities were
                    // all dropped leaves collection null.
                    if (collctn.Count != 0)
                        collection = com.PlaceElements(collctn, parameter);

                    // Checked even when nothing was placed. The message appears only when the
                    // window is a Window1.
                    if (creator.HasMissingImage())
                    {
                        Designer.Window1 secondSide = window as Designer.Window1;
                        if (secondSide != null)
                            secondSide.ShowMessage(Resources.SErrorPaste);
                    }
                }
            }
        }

        if (collection != null)
        {
            // Copies of grouped elements leave their originals' group for new groups of their own.
            designerControl.LayoutService().AddToNewGroups(collection);
            command.SelectElements(collection);
            designerControl.UndoManager().Push(new ElementBatch(designerControl.UndoManager(), collection));
        }
    }

    public bool CanExecute(object parameter)
    {
        // Looks only at which formats the clipboard holds, so Execute may still end up placing
        // nothing.
        return Clipboard.ContainsData(StringTable.ResolveString(-1319277769)) || Clipboard.ContainsImage();
    }

    /// <summary>
    /// Subscriptions are forwarded to the window, which decides when the command is requeried.
    /// </summary>
    public event System.EventHandler CanExecuteChanged
    {
        add { window.AddCanExecuteChanged(value); }
        remove { window.RemoveCanExecuteChanged(value); }
    }

    #endregion
}
