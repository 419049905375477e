using System.Collections.Generic;
using System.Windows;

namespace Designer.Core.Entity
{
    /// <summary>
    /// A user control as its references see it: its id, the elements it is made of and the size
    /// they take.
    /// </summary>
    public class UserCompositControl
    {
        public UserCompositControl(string id, IEnumerable<Element> items)
        {
            Id = id;
            Items = items;
        }

        public string Id { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }
        public IEnumerable<Element> Items { get; set; }

        /// <summary>
        /// The size reaches from the page origin to the farthest right and bottom edge of the
        /// items, rotated bounds included. It is zero until the first call, so the first
        /// synchronisation sets every reference.
        /// </summary>
        public void UpdateSize()
        {
            double width = 0, height = 0;
            foreach (Element item in Items)
            {
                Rect bounds = item.ExternalRect;
                width = System.Math.Max(width, bounds.Right);
                height = System.Math.Max(height, bounds.Bottom);
            }
            Width = width;
            Height = height;
        }
    }
}
