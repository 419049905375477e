using System;

namespace Designer.Core.Entity
{
    [Serializable]
    public class Checkbox : Element
    {
        public string Text { get; set; }
        public bool IsChecked { get; set; }
        public bool IsDisabled { get; set; }
    }
}
