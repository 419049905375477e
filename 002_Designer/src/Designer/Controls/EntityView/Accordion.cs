using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of an accordion: one header for each item, the checked item open below its header.
    /// </summary>
    public class Accordion : UserControl
    {
        private List<AccordionItemViewModel> items = new List<AccordionItemViewModel>();

        internal IEnumerable<AccordionItemViewModel> Items
        {
            get { return items; }
            set
            {
                items = new List<AccordionItemViewModel>(value);
                Grid grid = new Grid();
                foreach (AccordionItemViewModel item in items)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    Border header = new Border { Background = Brushes.LightGray, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = new TextBlock { Text = item.Text, Margin = new Thickness(4, 2, 4, 2) } };
                    Grid.SetRow(header, grid.RowDefinitions.Count - 1);
                    grid.Children.Add(header);
                    if (item.IsChecked)
                    {
                        grid.RowDefinitions.Add(new RowDefinition { MinHeight = 40 });
                    }
                }
                Content = grid;
            }
        }
    }
}
