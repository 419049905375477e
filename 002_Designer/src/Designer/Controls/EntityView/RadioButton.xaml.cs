/*
 * A user control for a radio button entity that also serves as an ICheckableItem; its label,
 * checked state and disabled state are dependency properties available to the markup the
 * constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for RadioButton.xaml
    /// </summary>
    public partial class RadioButton : UserControl, ICheckableItem
    {
        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RadioButton));

        /// <summary>
        /// None of the three properties has metadata, so Text starts as null, both flags start as
        /// false, and changes request no redraw.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(RadioButton));

        public static readonly DependencyProperty IsDisabledProperty = DependencyProperty.Register("IsDisabled", typeof(bool), typeof(RadioButton));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }

        public RadioButton()
        {
            InitializeComponent();
        }
    }
}
