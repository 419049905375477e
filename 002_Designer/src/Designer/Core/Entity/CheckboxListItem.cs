using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// An item of a checkbox or radio button list.
    /// </summary>
    [Serializable]
    public class CheckboxListItem : ICloneable, IsEqual
    {
        public CheckboxListItem()
        {
        }

        public CheckboxListItem(string text, bool isChecked, bool isDisabled)
        {
            Text = text;
            IsChecked = isChecked;
            IsDisabled = isDisabled;
        }

        public string Text { get; set; }
        public bool IsChecked { get; set; }
        public bool IsDisabled { get; set; }

        public object Clone()
        {
            return new CheckboxListItem(Text, IsChecked, IsDisabled);
        }

        public bool IsEqual(object obj)
        {
            CheckboxListItem item = obj as CheckboxListItem;
            return item != null && Text == item.Text && IsChecked == item.IsChecked && IsDisabled == item.IsDisabled;
        }
    }
}
