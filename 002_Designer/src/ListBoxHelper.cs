/*
 * Finds list box items from visual-tree elements by walking up the parents of the element that was
 * hit.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

internal sealed class ListBoxHelper
{
    public ListBoxHelper()
    {
    }

    /// <summary>
    /// Walks up from the element to the list box and keeps the outermost ListBoxItem passed on the
    /// way. Null is returned when the list is empty or when the element is not inside listBox.
    /// </summary>
    public static ListBoxItem GetListBoxItem(ListBox listBox, UIElement element)
    {
        if (listBox.Items.Count > 0)
        {
            ListBoxItem list = null;
            DependencyObject father = element;

            do
            {
                ListBoxItem item2 = father as ListBoxItem;
                if (item2 != null)
                {
                    list = item2;
                }

                father = VisualTreeHelper.GetParent(father);

            }
            while ((father != null) && (father != listBox));

            if (father != null)
            {
                return list;
            }
        }
        return null;
    }

    /// <summary>
    /// Hit-tests the mouse position and climbs to the nearest ListBoxItem. A TextBlock or TextBox
    /// met first gives null, so a hit on text does not count as a hit on an item.
    /// </summary>
    public static UIElement GetItemUnderMouse(ListBox listBox, MouseEventArgs e)
    {
        Point position = e.GetPosition(listBox);
        UIElement element = listBox.InputHitTest(position) as UIElement;
        while ((element != null) && !(element is ListBoxItem))
        {
            if ((element is TextBlock) || (element is TextBox))
            {
                return null;
            }

            element = VisualTreeHelper.GetParent(element) as UIElement;

        }
        return element;
    }
 
}
