using System;
namespace Designer.Core.Entity
{
    [Serializable]
    public class MenuItemHorizontal : ICloneable, IsEqual
    {
        private String _text;

        public MenuItemHorizontal()
        {

        }

        public MenuItemHorizontal(String text)
        {
            _text = text;
        }

        public String Text
        {
            get { return _text; }
            set { _text = value; }
        }

        #region ICloneable Members

        public Object Clone()
        {
            return new MenuItemHorizontal(_text);
        }

        #endregion
        #region IsEqual Members

        public bool IsEqual(Object obj)
        {
            MenuItemHorizontal menuItem = obj as MenuItemHorizontal;
            return menuItem != null && _text == menuItem._text;
        }

        #endregion
    }
}
