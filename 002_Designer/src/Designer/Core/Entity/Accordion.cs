using System;
using Designer.Core.Collection;

namespace Designer.Core.Entity
{
    [Serializable]
    public class Accordion : Element
    {
        public ListE<AccordionItem> Items { get; set; }
        /// <summary>
        /// The open item; the others show only their headers.
        /// </summary>
        public int SelectedIndex { get; set; }
    }
}
