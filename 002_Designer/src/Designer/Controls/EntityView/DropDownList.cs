using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DropDownListItem = Designer.Core.Entity.DropDownListItem;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a drop-down list: a box with the first item and the arrow, and below it, when open,
    /// the list of all items.
    /// </summary>
    public class DropDownList : UserControl
    {
        private readonly TextBlock current = new TextBlock { Margin = new Thickness(3, 1, 3, 1) };
        private readonly StackPanel list = new StackPanel();
        private readonly Border listBorder;
        private List<DropDownListItem> items = new List<DropDownListItem>();

        public DropDownList()
        {
            TextBlock arrow = new TextBlock { Text = "\u25BC", Margin = new Thickness(3, 1, 3, 1) };
            DockPanel.SetDock(arrow, Dock.Right);
            DockPanel box = new DockPanel();
            box.Children.Add(arrow);
            box.Children.Add(current);
            listBorder = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1, 0, 1, 1), Child = list, Visibility = Visibility.Collapsed };
            StackPanel root = new StackPanel();
            root.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = box });
            root.Children.Add(listBorder);
            Content = root;
        }

        public IEnumerable<DropDownListItem> Items
        {
            get { return items; }
            set
            {
                items = new List<DropDownListItem>(value);
                current.Text = items.Count > 0 ? items[0].Text : null;
                list.Children.Clear();
                foreach (DropDownListItem item in items)
                {
                    list.Children.Add(new TextBlock { Text = item.Text, Margin = new Thickness(3, 1, 3, 1) });
                }
            }
        }

        public bool IsOpen
        {
            get { return listBorder.Visibility == Visibility.Visible; }
            set { listBorder.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Brush BackgroundBrush
        {
            get { return Background; }
            set { Background = value; }
        }
    }
}
