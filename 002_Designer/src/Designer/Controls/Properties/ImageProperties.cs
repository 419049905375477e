using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of an image: its path in the place it is kept, and whether it keeps its proportions.
    /// </summary>
    internal sealed class ImageProperties : FieldEditor
    {
        public ImageProperties(FrameworkElement control, ImageStore store)
        {
            ImageElementView view = (ImageElementView)control;
            AddText("Path", false, () => view.GetPath(), value => view.SetPathAndPlace(value, view.GetPlace()));
            AddCheck("Keep proportions", () => view.GetStretchToFit(), value => view.SetStretchToFit(value));
        }
    }
}
