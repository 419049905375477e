/*
 * Holds a list of entity items and the display options of a list box in dependency properties, so
 * the markup loaded by the constructor can bind to them. Items, the two scrollbar flags and
 * alternation are registered with AffectsRender, so changing any of them makes the control redraw;
 * the background brush has no metadata and starts as null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Designer.Core.Entity;
using ListBoxItem = Designer.Core.Entity.ListBoxItem;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for ListBox.xaml
    /// </summary>
    public partial class ListBox : UserControl
    {
        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register("BackgroundBrush", typeof(Brush), typeof(ListBox));

        /// <summary>
        /// Stored as an ObservableCollection, which the Items getter hands back as a plain
        /// sequence; the value stays null until a list is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<ListBoxItem>), typeof(ListBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty HasHorizontalScrollbarProperty = DependencyProperty.Register("HasHorizontalScrollbar", typeof(bool), typeof(ListBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// A vertical scrollbar is on by default, while the horizontal scrollbar and alternation
        /// default to off.
        /// </summary>
        public static readonly DependencyProperty HasVerticalScrollbarProperty = DependencyProperty.Register("HasVerticalScrollbar", typeof(bool), typeof(ListBox), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty HasAlternationProperty = DependencyProperty.Register("HasAlternation", typeof(bool), typeof(ListBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        
        public IEnumerable<ListBoxItem> Items
        {
            get { return (IEnumerable<ListBoxItem>)GetValue(ItemsProperty); }
            // Copies the given items into a new ObservableCollection, so later changes to the
            // caller's own collection do not show up here; a null value makes the collection
            // constructor throw.
            set { SetValue(ItemsProperty, new ObservableCollection<ListBoxItem>(value));}
        }

        public bool HasHorizontalScrollbar
        {
            get { return (bool)GetValue(HasHorizontalScrollbarProperty); }
            set { SetValue(HasHorizontalScrollbarProperty, value); }
        }

        public bool HasVerticalScrollbar
        {
            get { return (bool)GetValue(HasVerticalScrollbarProperty); }
            set { SetValue(HasVerticalScrollbarProperty, value); }
        }

        public bool HasAlternation
        {
            get { return (bool)GetValue(HasAlternationProperty); }
            set { SetValue(HasAlternationProperty, value); }
        }

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public ListBox()
        {
            InitializeComponent();
        }
    }
}
