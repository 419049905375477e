/*
 * Maps a UI element, a mouse position or a mouse event in a ListBox back to the data item behind
 * its ListBoxItem, through ItemContainerGenerator. Each method returns null when no container is
 * found or the item is not a T.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

sealed class ListBoxItemFinder<T> where T : class
{
    public static T GetItemFromElement(ListBox listBox, UIElement element)
    {
        ListBoxItem item = ListBoxHelper.GetListBoxItem(listBox, element);
        if (item != null)
        {
            return listBox.ItemContainerGenerator.ItemFromContainer(item) as T;
        }

        return null;
    }

    public static T GetItemAtPosition(ListBox listBox, MouseButtonEventArgs e)
    {
        //получаем позицию мыши относительно listBox
        Point point = e.GetPosition(listBox);

        // The topmost element under the point leads to its containing ListBoxItem.
        UIElement element = listBox.InputHitTest(point) as UIElement;
        if (element != null)
        {
            return GetItemFromElement(listBox, element);
        }

        return null;
    }

    public static T GetItemFromEvent(ListBox listBox, MouseButtonEventArgs e)
    {
        ListBoxItem listBoxItem = ListBoxHelper.GetItemUnderMouse(listBox, e) as ListBoxItem;
        if (listBoxItem != null)
        {
            return listBox.ItemContainerGenerator.ItemFromContainer(listBoxItem) as T;
        }

        return null;
    }
}
