using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// A tab of a tab control; the checked tab is the selected one.
    /// </summary>
    [Serializable]
    public class TabItem : ICloneable, IsEqual
    {
        public TabItem()
        {
        }

        public TabItem(string text, bool isChecked)
        {
            Text = text;
            IsChecked = isChecked;
        }

        public string Text { get; set; }
        public bool IsChecked { get; set; }

        public object Clone()
        {
            return new TabItem(Text, IsChecked);
        }

        public bool IsEqual(object obj)
        {
            TabItem item = obj as TabItem;
            return item != null && Text == item.Text && IsChecked == item.IsChecked;
        }
    }
}
