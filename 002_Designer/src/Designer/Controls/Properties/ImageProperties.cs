using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ImagePlace = Designer.Core.Entity.Image.ImagePlace;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of an image: its path, a file to take into the project's images instead, and whether it
    /// keeps its proportions.
    /// </summary>
    internal sealed class ImageProperties : FieldEditor
    {
        public ImageProperties(FrameworkElement control, ImageStore store)
        {
            ImageElementView view = (ImageElementView)control;
            ImagePlace place = view.GetPlace();
            TextBox path = AddText("Path", false, () =>
            {
                place = view.GetPlace();
                return view.GetPath();
            }, value => view.SetPathAndPlace(value, place));
            Button choose = new Button { Content = "Choose file...", Margin = new Thickness(0, 2, 0, 0) };
            choose.Click += delegate
            {
                OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" };
                if (dialog.ShowDialog() == true)
                {
                    path.Text = store.AddImageFile(dialog.FileName);
                    place = ImagePlace.Pack;
                }
            };
            ((Panel)_Container).Children.Add(choose);
            AddCheck("Keep proportions", () => view.GetStretchToFit(), value => view.SetStretchToFit(value));
        }
    }
}
