/*
 * Keeps the vertical menu's entries and its background brush in dependency properties for the
 * markup loaded by the constructor. Code inside the assembly reads and replaces the entries
 * through the internal GetMenuItems and SetMenuItems pair, and a change to the entries or the
 * brush makes the control redraw.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Designer.Core.Entity;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for MenuVertical.xaml
    /// </summary>
    public partial class MenuVertical : UserControl
    {
        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register("BackgroundBrush", typeof(Brush), typeof(MenuVertical), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<MenuItemVertical>), typeof(MenuVertical), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        internal IEnumerable<MenuItemVertical> GetMenuItems()
        {
            return (IEnumerable<MenuItemVertical>)GetValue(ItemsProperty);
        }

        internal void SetMenuItems(IEnumerable<MenuItemVertical> items)
        {
            // Stores a new copy of the items on every call; before the first call GetMenuItems
            // returns null, and a null argument throws from the collection constructor.
            SetValue(ItemsProperty, new ObservableCollection<MenuItemVertical>(items));
        }

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public MenuVertical()
        {
            InitializeComponent();
        }
    }
}
