using System;
using Designer.Core.Collection;

namespace Designer.Core.Entity
{
    [Serializable]
    public class CheckboxList : Element
    {
        public ListE<CheckboxListItem> Items { get; set; }
    }
}
