/*
 * Converts a TabItem into a border thickness based on whether it is selected and where it sits in
 * its parent TabControl, so that neighbouring tabs share single border lines. GetInstance returns
 * one shared instance, and ConvertBack is unsupported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Designer.Controls.EntityView.HandDrawn
{
    /// <summary>
    /// Sert à gérer l'affichage de l'épaisseur de bordure des tabs
    /// </summary>
    public sealed class TabSingleValueConverter : IValueConverter
    {
        public TabSingleValueConverter() { }
        private static TabSingleValueConverter _instance = new TabSingleValueConverter();
        public static TabSingleValueConverter GetInstance() { return _instance; }

        /// <summary>
        /// value must be a TabItem whose Parent is a TabControl, or the casts throw. A selected tab
        /// gets no bottom border. An unselected tab drops its left side when the tab before it is
        /// selected, and keeps a right side only if it is the last tab. With three tabs and the
        /// second selected: (1,1,0,0), (1,1,1,0), (0,1,1,0).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var current = (TabItem)value;

            if (current.IsSelected)
            {
                return new Thickness(1, 1, 1, 0);
            }

            var tabControl = (TabControl)current.Parent;
            // Gives -1 when the tab is not itself an item of the control, and then the
            // previous-tab check below is skipped.
            int index = tabControl.Items.IndexOf(current);
            double left = 1;
            if (index > 0)
            {
                var previous = (TabItem)tabControl.Items[index - 1];
                if (previous.IsSelected)
                {
                    left = 0;
                }
            }

            if (index == tabControl.Items.Count - 1)
            {
                return new Thickness(left, 1, 1, 0);
            }

            return new Thickness(left, 1, 0, 0);

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
