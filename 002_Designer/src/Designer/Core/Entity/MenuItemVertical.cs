using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// An item of a vertical menu.
    /// </summary>
    [Serializable]
    public class MenuItemVertical : ICloneable, IsEqual
    {
        public MenuItemVertical()
        {
        }

        public MenuItemVertical(string text, bool isSelected)
        {
            Text = text;
            IsSelected = isSelected;
        }

        public string Text { get; set; }
        public bool IsSelected { get; set; }

        public object Clone()
        {
            return new MenuItemVertical(Text, IsSelected);
        }

        public bool IsEqual(object obj)
        {
            MenuItemVertical item = obj as MenuItemVertical;
            return item != null && Text == item.Text && IsSelected == item.IsSelected;
        }
    }
}
